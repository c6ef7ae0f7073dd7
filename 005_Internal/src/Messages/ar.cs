// Placeholder for the hidden-string table Messages.ar, whose texts are not in the repo:
// every accessor returns its own name (see ../shared/DESIGN.md, "Missing string tables").
namespace Messages
{
    /// <summary>
    /// Static class of 71 string accessors: 52 single-letter names and 19 two-letter names. Each is
    /// an expression-bodied method whose nameof is a compile-time constant, so every call returns
    /// the same literal, and renaming a method changes the text it returns.
    /// </summary>
    internal static class ar
    {
        /// <summary>
        /// The names come in pairs that differ only by case: A() returns "A" and a() returns "a",
        /// so any comparison or lookup on these texts has to stay case-sensitive to keep each pair
        /// apart.
        /// </summary>
        public static string A() => nameof(A);
        public static string a() => nameof(a);
        public static string B() => nameof(B);
        public static string b() => nameof(b);
        public static string C() => nameof(C);
        public static string c() => nameof(c);
        public static string D() => nameof(D);
        public static string d() => nameof(d);
        public static string E() => nameof(E);
        public static string e() => nameof(e);
        public static string F() => nameof(F);
        public static string f() => nameof(f);
        public static string G() => nameof(G);
        public static string g() => nameof(g);
        public static string H() => nameof(H);
        public static string h() => nameof(h);
        public static string I() => nameof(I);
        public static string i() => nameof(i);
        public static string J() => nameof(J);
        public static string j() => nameof(j);
        public static string K() => nameof(K);
        public static string k() => nameof(k);
        public static string L() => nameof(L);
        public static string l() => nameof(l);
        public static string M() => nameof(M);
        public static string m() => nameof(m);
        public static string N() => nameof(N);
        public static string n() => nameof(n);
        public static string O() => nameof(O);
        public static string o() => nameof(o);
        public static string P() => nameof(P);
        public static string p() => nameof(p);
        public static string Q() => nameof(Q);
        public static string q() => nameof(q);
        public static string R() => nameof(R);
        public static string r() => nameof(r);
        public static string S() => nameof(S);
        public static string s() => nameof(s);
        public static string T() => nameof(T);
        public static string t() => nameof(t);
        public static string U() => nameof(U);
        public static string u() => nameof(u);
        public static string V() => nameof(V);
        public static string v() => nameof(v);
        public static string W() => nameof(W);
        public static string w() => nameof(w);
        public static string X() => nameof(X);
        public static string x() => nameof(x);
        public static string Y() => nameof(Y);
        public static string y() => nameof(y);
        public static string Z() => nameof(Z);
        public static string z() => nameof(z);
        /// <summary>
        /// From here the names have two letters, the prefix a followed by a letter in either case:
        /// aA() returns "aA" and aa() returns "aa", in the same upper-then-lower order as above.
        /// </summary>
        public static string aA() => nameof(aA);
        public static string aa() => nameof(aa);
        public static string aB() => nameof(aB);
        public static string ab() => nameof(ab);
        public static string aC() => nameof(aC);
        public static string ac() => nameof(ac);
        public static string aD() => nameof(aD);
        public static string ad() => nameof(ad);
        public static string aE() => nameof(aE);
        public static string ae() => nameof(ae);
        public static string aF() => nameof(aF);
        public static string af() => nameof(af);
        public static string aG() => nameof(aG);
        public static string ag() => nameof(ag);
        public static string aH() => nameof(aH);
        public static string ah() => nameof(ah);
        public static string aI() => nameof(aI);
        public static string ai() => nameof(ai);
        /// <summary>
        /// aJ() returns "aJ". Like every accessor here it takes no input, cannot throw and never
        /// returns null, so callers need no check on the result.
        /// </summary>
        public static string aJ() => nameof(aJ);
    }
}

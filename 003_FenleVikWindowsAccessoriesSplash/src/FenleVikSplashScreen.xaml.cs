/*
 * Shows a splash window that draws a figure of triangles, fades its sixteen tile borders in one
 * after another, slides the figure sideways and fades in a title. It then either waits a few
 * seconds or checks a key before handing control to the caller's start callback. The whole
 * sequence is a chain of animation Completed handlers started from the constructor: each tile fade
 * triggers the next, the last tile triggers the slide, the slide triggers the title, and the title
 * triggers StartupAsync. A key is accepted only if it decrypts, with a passphrase from
 * StringTable, to the text of one of this machine's network adapter physical addresses. The key is
 * a Base64 string holding a 32-byte salt, a 32-byte IV and Rijndael ciphertext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Localization;
using MahApps.Metro.Controls.Dialogs;
using FenleVik.WindowsHelpers;
using FenleVik.WindowsHelpers.Utilities;

namespace FenleVik.Windows.Accessories.SplashScreen
{
    /// <summary>
    /// Interaction logic for FenleVikSplashScreen.xaml
    /// </summary>
    public partial class FenleVikSplashScreen : MahApps.Metro.Controls.MetroWindow
    {
        #region Private Constants

        /// <summary>
        /// PBKDF2 iteration count shared by Encrypt and Decrypt; both must use the same value, or
        /// the derived 32-byte key, and so the decryption, differs.
        /// </summary>
        private const int passwordIterations = 1000;

        /// <summary>
        /// Rijndael block size in bits; 256 bits is 32 bytes, which is why the IV made by
        /// GenerateRandomBytes and sliced out in Decrypt is 32 bytes long.
        /// </summary>
        private const int aesBlockSize = 256;
        /// <summary>
        /// Offset of the drawing origin used by DrawTiles; at 0 the topmost point sits at y 0 and
        /// the leftmost at x 0.
        /// </summary>
        private const double margin = 0;
        private const double opacity = 0;
        private const double polyRatio = 0.15;
        /// <summary>
        /// Fraction of the window width used as a negative horizontal caption margin in ShowTitle;
        /// an 800-wide window gives -14.4 on each side.
        /// </summary>
        private const double polyRatio1 = 0.018;
        /// <summary>
        /// Milliseconds the finished splash stays up before CloseTask when no authentication is
        /// required.
        /// </summary>
        private const int sTimePeriod = 3000;
        private const string uuidAuthentication = "{EBF9E3E2-5368-4194-A4B1-757065C85E95}";

        #endregion Private Constants

        /// <summary>
        /// Length of each tile's fade-in; with 16 tiles the tile phase lasts about 16 × 360 = 5760
        /// ms before the slide starts.
        /// </summary>
        private readonly Duration duration = TimeSpan.FromMilliseconds(360);
        /// <summary>
        /// Triangle edge length, computed once in InitializeLayout from the window height and
        /// reused by the slide and title layout.
        /// </summary>
        private double tileEdge;
        private readonly Action<string> startOperation;
        private bool authenticationRequired;
        /// <summary>
        /// Set after the first key prompt so later prompts use a different dialog title string.
        /// </summary>
        private bool keyPromptShown;
        /// <summary>
        /// Key validated first; replaced by a typed key once that key passes IsKeyValid, and handed
        /// to the start callback on success.
        /// </summary>
        private string authenticationKey;
        /// <summary>
        /// Always requires authentication; a non-null key is tried before any prompt appears, so a
        /// valid stored key lets the splash finish without input.
        /// </summary>
        public FenleVikSplashScreen(Action<string> StartOperation, string AuthenticationKey = null)
        {
            InitializeComponent();
            authenticationRequired = true;
            startOperation = StartOperation;
            authenticationKey = AuthenticationKey;

            // Starts the animation chain at once, so everything after the constructor is driven by
            // Completed events.
            InitializeLayout();
        }

        /// <summary>
        /// Lets the caller switch authentication off; no key is preset, so with authentication on
        /// the first check fails and the prompt appears.
        /// </summary>
        public FenleVikSplashScreen(Action<string> StartOperation, bool Authentication)
        {
            InitializeComponent();
            authenticationRequired = Authentication;
            startOperation = StartOperation;
            authenticationKey = null;

            InitializeLayout();
        }

        private List<int> tileOrder;

        #region Properties

        /// <summary>
        /// Reveal order of Tiles keys, created lazily; ShowNextTile removes from the front, so the
        /// list empties after sixteen fades and stays empty because the field is not reset. Key 7
        /// follows 8 and 9, so its border appears ninth.
        /// </summary>
        private List<int> TileOrder
        {
            get { return tileOrder ?? (tileOrder = new List<int>() { 1, 2, 3, 4, 5, 6, 8, 9, 7, 10, 11, 12, 13, 14, 15, 16 }); }
        }

        private Dictionary<int, Border> tiles;

        /// <summary>
        /// Maps reveal-order keys 1–16 to border elements; each read assigns a fresh dictionary
        /// holding the same border references, so a key always resolves to the same element.
        /// </summary>
        private Dictionary<int, Border> Tiles
        {
            get { return tiles = new Dictionary<int, Border> { { 1, Tile4Border }, { 2, Tile10Border }, { 3, Tile6Border }, { 4, Tile12Border }, { 5, Tile8Border }, { 6, Tile14Border }, { 7, Tile16Border }, { 8, Tile18Border }, { 9, Tile20Border }, { 10, Tile22Border }, { 11, Tile24Border }, { 12, Tile26Border }, { 13, Tile28Border }, { 14, Tile30Border }, { 15, Tile32Border }, { 16, Tile34Border } }; }
        }

        private DoubleAnimation fadeInAnimation;

        /// <summary>
        /// One animation instance serves every tile; its Completed handler is attached only when it
        /// is first created and fires after each tile's fade to advance the sequence.
        /// </summary>
        private DoubleAnimation FadeInAnimation
        {
            get
            {
                if (fadeInAnimation == null)
                {
                    fadeInAnimation = new DoubleAnimation
                    {
                        From = 0,
                        To = 1,
                        Duration = duration,
                        AutoReverse = false
                    };
                    fadeInAnimation.Completed += OnTileFadeCompleted;
                }
                return fadeInAnimation;
            }
        }

        #endregion Properties

        /// <summary>
        /// In the authenticated path AuthenticateAsync returns true for a valid key, null when the
        /// prompt comes back empty, and false otherwise. False repeats the check, true hands the
        /// key to CloseAuthenticatedTask, and null shuts the application down.
        /// </summary>
        private async void StartupAsync()
        {
            if (authenticationRequired)
            {
                bool? result;
                // A valid typed key returns false on the pass where it is entered but is stored in
                // authenticationKey, so the next pass validates it first and gets true.
                do
                {
                    result = await AuthenticateAsync(authenticationKey);
                }
                while (result == false);

                if (result == true)
                {
                    DispatcherHelper.CheckBeginInvokeOnUI(CloseAuthenticatedTask);
                }
                else
                {
                    Application.Current.Shutdown();
                }
            }
            else
            {
                await Task.Delay(sTimePeriod);
                CloseTask();
            }
        }

        private double hexRatio;
        private double titleRatio;
        private double windowWidth;

        private void SlideHexagon()
        {
            // Leaves room for the tile figure (hexRatio × 0.85 edges) and the title (titleRatio
            // edges) and halves the rest. For an 800×400 window, tileEdge ≈ 52.29 and (2.732 ×
            // 0.85 + 8.742) × 52.29 ≈ 578.6, so the grid shrinks from about 328.6 to (800 − 578.6)
            // / 2 ≈ 110.7.
            double targetWidth = (windowWidth - (hexRatio * 0.85 + titleRatio) * tileEdge) / 2;
            var animation = new DoubleAnimation(hexGrid.ActualWidth, targetWidth, new Duration(TimeSpan.FromSeconds(2)));
            animation.Completed += OnHexSlideCompleted;
            hexGrid.BeginAnimation(FrameworkElement.WidthProperty, animation);
        }

        private void ShowTitle()
        {
            double captionMargin = -windowWidth * polyRatio1;
            CaptionLabel.Margin = new Thickness(captionMargin, 0, captionMargin, 0);
            var animation = new DoubleAnimation(0, 1, TimeSpan.FromSeconds(2));
            animation.Completed += OnTitleFadeCompleted;
            TitleBorder.BeginAnimation(OpacityProperty, animation);
            TitleBorder.Visibility = Visibility.Visible;
        }

        private void ShowNextTile()
        {
            // Each call fades in one border; once the list is empty, the call triggered by the
            // last tile's Completed event starts the slide instead.
            if (TileOrder.Count > 0)
            {
                int index = TileOrder[0];
                Tiles[index].BeginAnimation(OpacityProperty, FadeInAnimation);
                // Removed after BeginAnimation; Completed fires later, so the next call already
                // sees the shortened list.
                TileOrder.RemoveAt(0);
                return;
            }

            SlideHexagon();
        }

        private void DrawTiles(double edge)
        {

            // Builds all vertices from three anchors and the edge e: left sits at height
            // 2·e·sin²60 = 1.5e, top at x = e·cos30, and center one edge below top. With e ≈
            // 52.29, left = (0, 78), top = (45, 0) and center = (45, 52.29); the int casts
            // truncate these anchors to whole units.
            Point left = new Point(margin, (int)(margin + (edge * 2 * Math.Sin(ConvertToRadians(60)) * Math.Sin(ConvertToRadians(60)))));
            Point top = new Point((int)(margin + edge * Math.Cos(ConvertToRadians(30))), margin);
            Point center = new Point(top.X, top.Y + edge);

            List<Point> points = new List<Point> { left, top, center };
            PointCollection pointCollection = new PointCollection(points);
            Tile5Shape.Points = pointCollection;


            // The right-hand anchors are shifted one edge right of the left-hand ones; right
            // shares left's height.
            Point centerRight = new Point(center.X + edge, center.Y);
            Point topRight = new Point(top.X + edge, top.Y);
            Point right = new Point(top.X + edge + (edge * Math.Cos(ConvertToRadians(30))), left.Y);

            points = new List<Point> { centerRight, topRight, right };
            pointCollection = new PointCollection(points);
            Tile7Shape.Points = pointCollection;

            // bottom lies half an edge right of top and e·cos30 below center; bottomLeft and
            // bottomRight spread e·cos30 sideways and e·sin30 downward from it.
            Point bottom = new Point((top.X + (edge / 2)), (center.Y + (edge * Math.Cos(ConvertToRadians(30)))));
            Point bottomLeft = new Point((bottom.X - (edge * Math.Cos(ConvertToRadians(30)))), (bottom.Y + (edge * Math.Sin(ConvertToRadians(30)))));
            Point bottomRight = new Point(bottom.X + edge * Math.Cos(ConvertToRadians(30)), bottom.Y + edge * Math.Sin(ConvertToRadians(30)));

            points = new List<Point> { bottomLeft, bottom, bottomRight };
            pointCollection = new PointCollection(points);
            Tile9Shape.Points = pointCollection;

            // Every triangle uses these vertices or midpoints between them, so neighbouring
            // triangles share edges exactly; the midpoint of center and topRight, for example, is
            // a corner of tiles 11, 19, 23 and 25.
            Point tile11A = new Point(top.X, top.Y);
            Point tile11B = new Point(topRight.X, topRight.Y);
            Point tile11C = MidPoint(tile11B, center);
            points = new List<Point> { tile11A, tile11B, tile11C };
            pointCollection = new PointCollection(points);
            Tile11Shape.Points = pointCollection;

            Point tile13A = MidPoint(centerRight, bottomRight);
            Point tile13B = new Point(right.X, right.Y);
            Point tile13C = new Point(bottomRight.X, bottomRight.Y);
            points = new List<Point> { tile13A, tile13B, tile13C };
            pointCollection = new PointCollection(points);
            Tile13Shape.Points = pointCollection;

            Point tile15A = new Point(left.X, left.Y);
            Point tile15B = MidPoint(bottomLeft, center);
            Point tile15C = new Point(bottomLeft.X, bottomLeft.Y);
            points = new List<Point> { tile15A, tile15B, tile15C };
            pointCollection = new PointCollection(points);
            Tile15Shape.Points = pointCollection;

            Point tile17A = MidPoint(bottomLeft, center);
            Point tile17B = new Point(center.X, center.Y);
            Point tile17C = new Point(bottom.X, bottom.Y);
            points = new List<Point> { tile17A, tile17B, tile17C };
            pointCollection = new PointCollection(points);
            Tile17Shape.Points = pointCollection;

            Point tile19A = new Point(center.X, center.Y);
            Point tile19B = MidPoint(center, topRight);
            Point tile19C = new Point(centerRight.X, centerRight.Y);
            points = new List<Point> { tile19A, tile19B, tile19C };
            pointCollection = new PointCollection(points);
            Tile19Shape.Points = pointCollection;

            Point tile21A = new Point(bottom.X, bottom.Y);
            Point tile21B = new Point(centerRight.X, centerRight.Y);
            Point tile21C = MidPoint(right, bottom);
            points = new List<Point> { tile21A, tile21B, tile21C };
            pointCollection = new PointCollection(points);
            Tile21Shape.Points = pointCollection;

            Point tile23A = new Point(center.X, center.Y);
            Point tile23B = new Point(top.X, top.Y);
            Point tile23C = MidPoint(center, topRight);
            points = new List<Point> { tile23A, tile23B, tile23C };
            pointCollection = new PointCollection(points);
            Tile23Shape.Points = pointCollection;

            Point tile25A = MidPoint(center, topRight);
            Point tile25B = new Point(topRight.X, topRight.Y);
            Point tile25C = new Point(centerRight.X, centerRight.Y);
            points = new List<Point> { tile25A, tile25B, tile25C };
            pointCollection = new PointCollection(points);
            Tile25Shape.Points = pointCollection;

            Point tile27A = new Point(centerRight.X, centerRight.Y);
            Point tile27B = new Point(right.X, right.Y);
            Point tile27C = MidPoint(centerRight, bottomRight);
            points = new List<Point> { tile27A, tile27B, tile27C };
            pointCollection = new PointCollection(points);
            Tile27Shape.Points = pointCollection;

            Point tile29A = new Point(bottom.X, bottom.Y);
            Point tile29B = MidPoint(centerRight, bottomRight);
            Point tile29C = new Point(bottomRight.X, bottomRight.Y);
            points = new List<Point> { tile29A, tile29B, tile29C };
            pointCollection = new PointCollection(points);
            Tile29Shape.Points = pointCollection;

            Point tile31A = new Point(bottomLeft.X, bottomLeft.Y);
            Point tile31B = MidPoint(center, bottomLeft);
            Point tile31C = new Point(bottom.X, bottom.Y);
            points = new List<Point> { tile31A, tile31B, tile31C };
            pointCollection = new PointCollection(points);
            Tile31Shape.Points = pointCollection;

            Point tile33A = new Point(left.X, left.Y);
            Point tile33B = new Point(center.X, center.Y);
            Point tile33C = MidPoint(center, bottomLeft);
            points = new List<Point> { tile33A, tile33B, tile33C };
            pointCollection = new PointCollection(points);
            Tile33Shape.Points = pointCollection;

            Point tile35A = new Point(center.X, center.Y);
            Point tile35B = new Point(centerRight.X, centerRight.Y);
            Point tile35C = new Point(bottom.X, bottom.Y);
            points = new List<Point> { tile35A, tile35B, tile35C };
            pointCollection = new PointCollection(points);
            Tile35Shape.Points = pointCollection;

        }


        private void HideTiles()
        {
            // Sets every mapped border to opacity 0 so each stays invisible until its own fade
            // starts.
            foreach (KeyValuePair<int, Border> item in Tiles)
            {
                item.Value.Opacity = 0;
            }
        }

        /// <summary>  
        /// Convert to radians.  
        /// </summary>  
        /// <param name="angle">An angle.</param>  
        /// <returns>The radian.</returns>  
        public static double ConvertToRadians(double angle)
        {
            // For example, 60 degrees gives π/3 ≈ 1.0472.
            return (Math.PI / 180) * angle;
        }


        private static Point MidPoint(Point p1, Point p2)
        {
            return new Point((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
        }

        private void InitializeLayout()
        {
            WindowUtility.MovePrimaryMonitor(this);

            var height = Height;
            windowWidth = Width;

            // hexRatio ≈ 2.732 and titleRatio ≈ 8.742, so the height is split into about 11.47
            // edges and scaled by 1.5. A 400-high window gives tileEdge ≈ 52.29 and, at 800 wide,
            // an initial grid width of 400 − 71.43 ≈ 328.57.
            hexRatio = 2 * Math.Cos(ConvertToRadians(30)) + 1;
            titleRatio = hexRatio * 3.2;

            tileEdge = height / (hexRatio + titleRatio) * 1.5;
            hexGrid.Width = (windowWidth / 2) - ((tileEdge * hexRatio) / 2);

            // Shapes are drawn and borders hidden before the first fade, because that fade starts
            // the self-continuing chain.
            DrawTiles(tileEdge);
            HideTiles();
            ShowNextTile();
        }

        #region Animation Events

        private void OnTitleFadeCompleted(object o, EventArgs eventArgs)
        {
            StartupAsync();
        }

        private void OnTileFadeCompleted(object o, EventArgs eventArgs)
        {
            ShowNextTile();
        }

        private void OnHexSlideCompleted(object o, EventArgs eventArgs)
        {
            // The negative left margin of 0.15 × hexRatio edges, about −21.4 for tileEdge 52.29,
            // pulls the title box left toward the figure.
            TitleBorder.Height = contentGrid.ActualHeight;
            TitleBorder.Margin = new Thickness(-hexRatio * 0.15 * tileEdge, 0, 0, 0);
            ShowTitle();
        }

        #endregion Animation Events

        /// <summary>
        /// PhysicalAddress.ToString gives the bytes as hex digits without separators, and
        /// interfaces with an empty address are skipped; these strings are what IsKeyValid compares
        /// against.
        /// </summary>
        private IEnumerable<string> GetMacAddresses()
        {
            var macAddresses = new List<string>();
            foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.GetPhysicalAddress() != null)
                {
                    var macAddress = networkInterface.GetPhysicalAddress().ToString();
                    if (!string.IsNullOrEmpty(macAddress) && !string.IsNullOrWhiteSpace(macAddress))
                    {
                        macAddresses.Add(macAddress);
                    }
                }
            }

            return macAddresses;
        }

        /// <summary>
        /// Returns true only when the passed key is valid; every path except an empty prompt
        /// returns false, including the one where a typed key passes and is saved for the next
        /// call.
        /// </summary>
        private async Task<bool?> AuthenticateAsync(string key)
        {
            var macAddresses = GetMacAddresses();
            if (macAddresses.Count() > 0)
            {
                if (IsKeyValid(key, macAddresses))
                {
                    return true;
                }
                var enteredKey = await PromptForKeyAsync();
                if (!string.IsNullOrEmpty(enteredKey))
                {
                    if (IsKeyValid(enteredKey, macAddresses))
                    {
                        this.authenticationKey = enteredKey;
                    }
                }
                else
                {
                    // A null or empty entry from the prompt is reported as null, which ends the
                    // application in StartupAsync.
                    return null;
                }
            }
            else
            {
                // Shown when no adapter reports an address, since no key could match; false is
                // returned, so StartupAsync calls in again.
                await MahApps.Metro.Controls.Dialogs.DialogManager.ShowMessageAsync(this, StringTable.GetString6(), StringTable.GetString7(), MessageDialogStyle.Affirmative);
            }

            return false;
        }


        /// <summary>
        /// The first prompt uses one title string and every later prompt another, with the same
        /// message string.
        /// </summary>
        private async Task<string> PromptForKeyAsync()
        {
            if (!keyPromptShown)
            {
                keyPromptShown = true;
                return await MahApps.Metro.Controls.Dialogs.DialogManager.ShowInputAsync(this, StringTable.GetString3(), StringTable.GetString4());
            }

            return await MahApps.Metro.Controls.Dialogs.DialogManager.ShowInputAsync(this, StringTable.GetString5(), StringTable.GetString4());
        }

        /// <summary>
        /// Any exception from Decrypt, such as a null, non-Base64 or too-short key or padding that
        /// fails under the derived key, is swallowed and treated as invalid. string.Equals is
        /// exact, so the decrypted text must match the address format character for character.
        /// </summary>
        private bool IsKeyValid(string key, IEnumerable<string> macAddresses)
        {
            try
            {
                var decryptedKey = Decrypt(key, StringTable.GetString1());

                if (macAddresses.Any(macAddress => macAddress.Equals(decryptedKey)))
                {
                    return true;
                }
            }
            catch
            {
            }

            return false;
        }
        /// <summary>
        /// Produces the format Decrypt reads: random 32-byte salt and IV, a 32-byte PBKDF2 key,
        /// Rijndael CBC with PKCS7, and Base64 of salt, IV and ciphertext joined. Because salt and
        /// IV are random, the same text encrypts to a different string each time, and each one
        /// decrypts back to it.
        /// </summary>
        private static string Encrypt(string plainText, string passPhrase)
        {
            byte[] salt = GenerateRandomBytes();
            byte[] iv = GenerateRandomBytes();
            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

            using (Rfc2898DeriveBytes password = new Rfc2898DeriveBytes(passPhrase, salt, passwordIterations))
            {
                byte[] keyBytes = password.GetBytes(32);

                using (var symmetricKey = new RijndaelManaged())
                {

                    symmetricKey.BlockSize = aesBlockSize;
                    symmetricKey.Mode = CipherMode.CBC;
                    symmetricKey.Padding = PaddingMode.PKCS7;

                    using (var encryptor = symmetricKey.CreateEncryptor(keyBytes, iv))
                    {
                        using (var memoryStream = new System.IO.MemoryStream())
                        {
                            using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                            {

                                cryptoStream.Write(plainTextBytes, 0, plainTextBytes.Length);
                                // FlushFinalBlock writes the padded last block, so the memory
                                // stream is complete before it is read.
                                cryptoStream.FlushFinalBlock();

                                var cipherTextBytes = salt.Concat(iv).ToArray().Concat(memoryStream.ToArray()).ToArray();

                                memoryStream.Close();
                                cryptoStream.Close();

                                return Convert.ToBase64String(cipherTextBytes);
                            }
                        }
                    }
                }
            }
        }

        private static string Decrypt(string cipherText, string passPhrase)
        {
            // The first 32 bytes are the salt and the next 32 the IV; everything after byte 64 is
            // ciphertext.
            var cipherTextBytesWithSaltAndIv = Convert.FromBase64String(cipherText);
            var salt = cipherTextBytesWithSaltAndIv.Take(32).ToArray(); //get salt
            var iv = cipherTextBytesWithSaltAndIv.Skip(32).Take(32).ToArray(); //iv
            var cipherTextBytes = cipherTextBytesWithSaltAndIv.Skip(64).Take(cipherTextBytesWithSaltAndIv.Length - 64).ToArray(); //seperate ciphertext

            using (Rfc2898DeriveBytes password = new Rfc2898DeriveBytes(passPhrase, salt, passwordIterations))
            {
                // Same derivation as Encrypt; a different passphrase or salt gives a different key
                // and, as a rule, a padding exception.
                byte[] keyBytes = password.GetBytes(32);

                using (var symmetricKey = new RijndaelManaged())
                {
                    symmetricKey.BlockSize = aesBlockSize;
                    symmetricKey.Mode = CipherMode.CBC;
                    symmetricKey.Padding = PaddingMode.PKCS7;

                    using (var decryptor = symmetricKey.CreateDecryptor(keyBytes, iv))
                    {
                        using (var memoryStream = new System.IO.MemoryStream(cipherTextBytes))
                        {
                            using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                            {
                                // PKCS7 plaintext is never longer than its ciphertext, so this
                                // buffer is large enough; decryptedByteCount limits decoding to
                                // the bytes actually produced.
                                byte[] plainTextBytes = new byte[cipherTextBytes.Length];

                                var decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
                                memoryStream.Close();
                                cryptoStream.Close();

                                return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Generates 32 random bytes, used as salt or initialization vector (IV).
        /// </summary>
        private static byte[] GenerateRandomBytes()
        {
            // Thirty-two bytes matches both the salt slice in Decrypt and the 256-bit block size
            // that the IV length must equal.
            byte[] randomBytes = new byte[32];

            using (RNGCryptoServiceProvider rngCsp = new RNGCryptoServiceProvider())
            {
                rngCsp.GetBytes(randomBytes);
            }

            return randomBytes;
        }


        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove works only while the left button is down, hence the check; it lets the
            // window be dragged from anywhere on its surface.
            if (e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }
        private void CloseTask()
        {
            // Hides rather than closes the window, then passes null because no key was involved.
            Hide();
            startOperation.Invoke(null);
        }

        private void CloseAuthenticatedTask()
        {
            // Passes the key that last passed validation, whether it came from the constructor or
            // the prompt.
            Hide();
            startOperation.Invoke(authenticationKey);
        }
    }
}

/*
 * Sorts terminal input into set commands and queries, and reformats it, for each command language.
 * For SCPI and GEN, a '?' anywhere in the text makes it a query, and the text passes through
 * unchanged. For Registers and SDOPDO, space-separated input is checked and joined again with the
 * internal '~' separator, and StripInternalRegisterSyntax turns '~' back into spaces. Other
 * languages yield null or false.
 */
using System;
using System.Collections.Generic;
using VirtualControlPanel.Products.Enums;

namespace VirtualControlPanel.CrossPlatform.Helpers {

    public static class TerminalHelper {

        /// <summary>
        /// SeparatorToChar is built from this string's first character at type initialization, in
        /// textual order, so reassigning this public field later leaves SeparatorToChar unchanged.
        /// </summary>
        public static string SeparatorToStr = "~";
        public static char[ ] SeparatorToChar = new char[ ] { SeparatorToStr [ 0 ] };

        /// <summary>
        /// A register set needs at least four space-separated parts and a query exactly three;
        /// parameters start at index 3, and part 1 never appears in either output.
        /// </summary>
        const int MinimumNumberOfSectionInSet = 4;
        const int StartingParameterIndex = 3;
        const int NumberOfSectionInQuery = 3;

        const string QueryIndicator = "?";

        /// <summary>
        /// Input is split on single spaces, so two spaces in a row produce an empty part.
        /// </summary>
        static char[ ] SeparatorUserToChar = new char[ ] { ' ' };

        /// <summary>
        /// SCPI or GEN text without '?' is returned unchanged and text with '?' gives null;
        /// register languages are rebuilt by ParseRegisterCommand. Input must not be null.
        /// </summary>
        public static string ParseInputToSetCommand( string input, ELanguage language ) {

            if ( language == ELanguage.SCPI || language == ELanguage.GEN )
                return input.Contains( QueryIndicator ) ? null : input;
            else if ( language == ELanguage.Registers || language == ELanguage.SDOPDO )
                return ParseRegisterCommand( input );
            else
                return null;
        }

        public static string ParseInputToQueryCommand( string input, ELanguage language ) {

            if ( language == ELanguage.SCPI || language == ELanguage.GEN )
                return input.Contains( QueryIndicator ) ? input : null;
            else if ( language == ELanguage.Registers || language == ELanguage.SDOPDO )
                return ParseRegisterQuery( input );
            else
                return null;
        }

        /// <summary>
        /// True exactly when ParseInputToQueryCommand would return non-null for the same input.
        /// </summary>
        public static bool IsSetQuery( string input, ELanguage language ) {

            if ( language == ELanguage.SCPI || language == ELanguage.GEN )
                return input.Contains( QueryIndicator );
            else if ( language == ELanguage.Registers || language == ELanguage.SDOPDO )
                return ParseRegisterQuery( input ) != null;
            else
                return false;
        }

        /// <summary>
        /// True exactly when ParseInputToSetCommand would return non-null for the same input.
        /// </summary>
        public static bool IsSetCommand( string input, ELanguage language ) {

            if ( language == ELanguage.SCPI || language == ELanguage.GEN )
                return !input.Contains( QueryIndicator );
            else if ( language == ELanguage.Registers || language == ELanguage.SDOPDO )
                return ParseRegisterCommand( input ) != null;
            else
                return false;
        }

        /// <summary>
        /// Replaces each internal '~' with a space for display; null, empty or blank text comes
        /// back unchanged.
        /// </summary>
        public static string StripInternalRegisterSyntax( this string message ) {

            if ( !string.IsNullOrEmpty( message ) && !string.IsNullOrWhiteSpace( message ) )
                message = message.Replace( SeparatorToStr, SeparatorUserToChar [ 0 ].ToString( ) );
            return message;
        }

        /// <summary>
        /// Example: 'r 1 x' splits into three parts and gives 'r~x'. Only parts 0 and 2 are
        /// checked, so 'r  x' with two spaces also gives 'r~x'.
        /// </summary>
        static string ParseRegisterQuery( string input ) {
            var inputArr = input.Split( SeparatorUserToChar );
            if ( inputArr.Length == NumberOfSectionInQuery && HasData( inputArr[ 0 ] ) && HasData( inputArr[ 2 ] ) )
                return string.Join( SeparatorToStr, inputArr[ 0 ], inputArr[ 2 ] );
            return null;
        }

        static bool HasData( string text ) => !string.IsNullOrEmpty( text ) && !string.IsNullOrWhiteSpace( text );

        /// <summary>
        /// Every part must be non-blank. Example: 'w 1 a 5 6' gives 'w~a~5~6', which keeps part 0,
        /// part 2 and all of the parameters.
        /// </summary>
        static string ParseRegisterCommand( string input ) {
            var inputArr = input.Split( SeparatorUserToChar );

            if ( inputArr.Length < MinimumNumberOfSectionInSet )
                return null;
            foreach ( var item in inputArr )
                if ( !HasData( item ) )
                    return null;

            List<string> alues = new List<string>();

            for ( int i = StartingParameterIndex ; i < inputArr.Length ; i++ )
                alues.Add( inputArr[ i ] );

            var values = string.Join( SeparatorToStr, alues );

            return string.Join( SeparatorToStr, inputArr[ 0 ], inputArr[ 2 ], values );
        }
    }
}

using System;

namespace Raldator.LibUtils
{
    /// <summary>
    ///   Codes shared with the posting web service.
    /// </summary>
    public static class DbaseUtils
    {
        public enum LetterTypes
        {
            FormLetter = 1,
        }

        [Flags]
        public enum PostingFlags
        {
            FirstClass = 1,
            Colour = 2,
            Simplex = 4,
            AttachPagesInQuadPaperPost = 8,
        }

        /// <summary>
        ///   Why a relayed letter came back; the service sends the number.
        /// </summary>
        public enum LetterReturnCodes
        {
            None = 0,
            Returned = 1,
        }
    }
}

using System;

namespace Raldator.LibUtils
{
    /// <summary>
    ///   A letter could not be posted. ErrorType is the code as the service or the client names
    ///   it; ErrorCode is that code when it is one of ErrorCodes.
    /// </summary>
    public class FenveviaPostLetterException : Exception
    {
        public enum ErrorCodes
        {
            Undetermined = 0,
            SplitCaseCorrupted,
            FileTooLarge,
            InvalidValue,
        }

        public FenveviaPostLetterException(string _sMessage)
            : this(ErrorCodes.Undetermined, _sMessage, "")
        {
        }

        public FenveviaPostLetterException(ErrorCodes _Code, string _sMessage)
            : this(_Code, _sMessage, "")
        {
        }

        public FenveviaPostLetterException(ErrorCodes _Code, string _sMessage, string _sMore)
            : this(_Code.ToString(), _sMessage, _sMore, false)
        {
        }

        public FenveviaPostLetterException(string _sErrorType, string _sMessage, string _sMore, bool _bWarning)
            : base(_sMessage)
        {
            ErrorCodes code;
            ErrorType = _sErrorType;
            ErrorCode = Enum.TryParse(_sErrorType, out code) ? code : ErrorCodes.Undetermined;
            MoreInformation = _sMore;
            IsWarning = _bWarning;
        }

        public string ErrorType { get; private set; }
        public ErrorCodes ErrorCode { get; private set; }
        public string MoreInformation { get; private set; }
        public bool IsWarning { get; private set; }
    }

    /// <summary>
    ///   A page is of no paper size that FenveviaPaperInfo knows.
    /// </summary>
    public class FenveviaUnsupportedPaperException : Exception
    {
        public FenveviaUnsupportedPaperException(string _sMessage) : base(_sMessage)
        {
        }
    }

    /// <summary>
    ///   A page is of another paper size than the one asked for.
    /// </summary>
    public class FenveviaDifferentPaperException : Exception
    {
        public FenveviaDifferentPaperException(string _sMessage) : base(_sMessage)
        {
        }
    }
}

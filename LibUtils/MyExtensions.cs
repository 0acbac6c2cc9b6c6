using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Raldator.LibUtils
{
    /// <summary>
    ///   String, number and date helpers. A null string counts as empty everywhere.
    /// </summary>
    public static class MyExtensions
    {
        public static bool IsEmpty(this string _s)
        {
            return string.IsNullOrEmpty(_s);
        }

        public static bool NotEmpty(this string _s)
        {
            return !string.IsNullOrEmpty(_s);
        }

        public static bool Begins(this string _s, string _sStart)
        {
            return _s != null && _s.StartsWith(_sStart, StringComparison.OrdinalIgnoreCase);
        }

        public static bool Is(this string _s, string _sOther)
        {
            return string.Equals(_s, _sOther, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsOneOf(this string _s, params string[] _asValues)
        {
            return _asValues.Any(_sValue => _s.Is(_sValue));
        }

        /// <summary>
        ///   "true", "yes" and "1" are true, in any case.
        /// </summary>
        public static bool IsTrue(this string _s)
        {
            return _s != null && _s.Trim().IsOneOf("true", "yes", "1");
        }

        /// <summary>
        ///   The first _Length characters; a length below 1 gives "".
        /// </summary>
        public static string Left(this string _s, int _Length)
        {
            if (_s == null || _Length <= 0)
            {
                return "";
            }
            return _s.Length <= _Length ? _s : _s.Substring(0, _Length);
        }

        /// <summary>
        ///   The text before the separator (its last one when _bLast), or all of it when there is none.
        /// </summary>
        public static string Left(this string _s, char _cSeparator, bool _bLast)
        {
            if (_s == null)
            {
                return "";
            }
            int i = _bLast ? _s.LastIndexOf(_cSeparator) : _s.IndexOf(_cSeparator);
            return i < 0 ? _s : _s.Substring(0, i);
        }

        /// <summary>
        ///   The text after the separator (its last one when _bLast), or "" when there is none.
        /// </summary>
        public static string Right(this string _s, char _cSeparator, bool _bLast)
        {
            if (_s == null)
            {
                return "";
            }
            int i = _bLast ? _s.LastIndexOf(_cSeparator) : _s.IndexOf(_cSeparator);
            return i < 0 ? "" : _s.Substring(i + 1);
        }

        /// <summary>
        ///   Like JavaScript's parseInt: the leading whole number, 0 when there is none.
        /// </summary>
        public static int jsParseInt(this string _s)
        {
            Match m = Regex.Match(_s ?? "", @"^\s*([+-]?\d+)");
            int iRet;
            return (m.Success && int.TryParse(m.Groups[1].Value, out iRet)) ? iRet : 0;
        }

        /// <summary>
        ///   "left,top,width,height" to a Rectangle.
        /// </summary>
        public static Rectangle MakeRectangle(this string _s)
        {
            int[] a = _s.Split(',').Select(_sPart => int.Parse(_sPart.Trim(), CultureInfo.InvariantCulture)).ToArray();
            return new Rectangle(a[0], a[1], a[2], a[3]);
        }

        public static int SetFlag(this int _Flags, DbaseUtils.PostingFlags _Flag)
        {
            return _Flags | (int)_Flag;
        }

        public static bool HasFlag(this int _Flags, DbaseUtils.PostingFlags _Flag)
        {
            return (_Flags & (int)_Flag) != 0;
        }

        public static bool IsOdd(this int _i)
        {
            return (_i & 1) != 0;
        }

        public static string ToYearMonthDayString(this DateTime _dt)
        {
            return _dt.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        ///   Universal sortable time, for example "2024-03-01 14:05:00Z".
        /// </summary>
        public static string ToUniString(this DateTime _dt)
        {
            return _dt.ToUniversalTime().ToString("u", CultureInfo.InvariantCulture);
        }
    }
}

/*
 * Holds the three settings of a text search: the pattern, whether case is ignored, and whether the
 * pattern is a regular expression. Because it is a struct, it is copied on assignment, so
 * FindWindow keeps its own copy and callers read the result through its property.
 */
namespace Solmetia.WinApp.IronLivetube {
        /// <summary>
        /// store data as find condition
        /// </summary>
        public struct FindConditionsData {
            /// <summary>
            /// The default value leaves Pattern null and both flags false.
            /// </summary>
            private string _Pattern;
            private bool _IgnoreCase;
            private bool _IsUseRegex;
            /// <summary>
            /// property Pattern
            /// </summary>
            public string Pattern {
                get {
                    return this._Pattern;
                }
                set {
                    this._Pattern = value;
                }
            }
            /// <summary>
            /// property IgnoreCase
            /// </summary>
            public bool IgnoreCase {
                get {
                    return this._IgnoreCase;
                }
                set {
                    this._IgnoreCase = value;
                }
            }
            /// <summary>
            /// property IsUseRegex
            /// </summary>
            public bool IsUseRegex {
                get {
                    return this._IsUseRegex;
                }
                set {
                    this._IsUseRegex = value;
                }
            }
        }

}

/*
 * Holds an unchangeable snapshot of a task's progress: a payload of any type plus a current and a
 * total amount. All three are fixed by the constructor because their setters are private.
 * Percentage turns the two amounts into a whole number.
 */
using System;

namespace Solmetia.WinApp.IronLivetube {
        /// <summary>
        /// store data for progress bar
        /// </summary>
        /// <typeparam name="T">any type</typeparam>
        public class Progress<T> {
            private T m_value;
            private double m_valueTotalLength;
            private double m_valueCurrentLength;

            /// <summary>
            /// property Value
            /// </summary>
            public T Value {
                get {
                    return this.m_value;
                }
                private set {
                    this.m_value = value;
                }
            }

            /// <summary>
            /// property TotalLength
            /// </summary>
            public double TotalLength {
                get {
                    return this.m_valueTotalLength;
                }
                private set {
                    this.m_valueTotalLength = value;
                }
            }

            public double CurrentLength {
                get {
                    return this.m_valueCurrentLength;
                }
                private set {
                    this.m_valueCurrentLength = value;
                }
            }

            /// <summary>
            /// property value of progress
            /// </summary>
            public int Percentage {
                get {
                    // Returns 0 when the total is zero or negative or the current amount is
                    // negative, which avoids dividing by zero. Otherwise the result is truncated,
                    // so 1 of 3 gives 33, and it has no upper cap, so 150 of 100 gives 150.
                    return !(this.TotalLength > 0.0 && this.CurrentLength >= 0.0)
                        ? 0 : (int)(this.CurrentLength / this.TotalLength * 100.0);
                }
            }

            /// <summary>
            /// ctor
            /// </summary>
            /// <param name="value"></param>
            /// <param name="currentLength"></param>
            /// <param name="totalLength"></param>
            public Progress(T value, double currentLength, double totalLength) {
                // The arguments are stored without checks, so out-of-range amounts only affect
                // Percentage.
                this.Value = value;
                this.TotalLength = totalLength;
                this.CurrentLength = currentLength;
            }
        }
}

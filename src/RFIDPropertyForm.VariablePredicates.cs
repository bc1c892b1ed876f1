/*
 * Supplies yes/no tests on Variable objects for the form, in two kinds: form methods that match a
 * variable's share name against the current ShareNameBox text, and small nested classes that each
 * carry one id and match variables whose id equals it. Each nested class needs thisVariableID set
 * before its test is used, because the test reads the field when it runs. All the test methods are
 * marked NoInlining, so the JIT keeps each one as a separate call.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using static LannoVel.CommonClass;

namespace LannoVel
{
    public partial class RFIDPropertyForm : Form
    {
        /// <summary>
        /// Reads ShareNameBox.Text on every call, so a delegate made from this method follows
        /// whatever the box holds when the test runs, not what it held when the delegate was made.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasSelectedShareName(Variable a)
        {
            return a.sharename == ShareNameBox.Text;
        }

        /// <summary>
        /// Gives the same result as HasSelectedShareName for any variable, since the comparison is
        /// identical.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsSelectedShare(Variable a)
        {
            return a.sharename == ShareNameBox.Text;
        }

        private sealed class VariableIdFilter
        {
            /// <summary>
            /// Holds the id to look for; if it is never set it stays 0, and the test then matches
            /// only variables whose id is 0.
            /// </summary>
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsTargetVariable(Variable v)
            {
                // For thisVariableID = 5, a variable with id 5 gives true and one with id 7 gives
                // false.
                return v.id == thisVariableID;
            }
        }

        private sealed class VariableIdChecker
        {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsTargetVariable(Variable v)
            {
                return v.id == thisVariableID;
            }
        }

        private sealed class VariableIdMatcher
        {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsTargetVariable(Variable v)
            {
                return v.id == thisVariableID;
            }
        }

        private sealed class VariableIdFinder
        {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsTargetVariable(Variable v)
            {
                return v.id == thisVariableID;
            }
        }

        private sealed class ValueIdFinder
        {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsTargetVariable(Variable v)
            {
                return v.id == thisVariableID;
            }
        }

        private sealed class DateIdFinder
        {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsTargetVariable(Variable v)
            {
                return v.id == thisVariableID;
            }
        }

        private sealed class VariableIdResolver
        {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsTargetVariable(Variable v)
            {
                return v.id == thisVariableID;
            }
        }

        /// <summary>
        /// Both methods run the same id test, so either can be passed where a matching delegate is
        /// needed.
        /// </summary>
        private sealed class VariableIdTester
        {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsTargetVariable(Variable v)
            {
                return v.id == thisVariableID;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsTargetVariableSecond(Variable v)
            {
                return v.id == thisVariableID;
            }
        }

        private sealed class VariableIdFinder2
        {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsTargetVariable(Variable v)
            {
                return v.id == thisVariableID;
            }
        }

        /// <summary>
        /// As in VariableIdTester, the second method matches exactly the same variables as the
        /// first.
        /// </summary>
        private sealed class VariableIdScanner
        {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsTargetVariable(Variable v)
            {
                return v.id == thisVariableID;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsTargetVariableSecond(Variable v)
            {
                return v.id == thisVariableID;
            }
        }

        private sealed class VariableIdVerifier
        {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsTargetVariable(Variable v)
            {
                return v.id == thisVariableID;
            }
        }

        /// <summary>
        /// Like the other nested classes, matches only by exact id equality and checks no other
        /// field of the variable.
        /// </summary>
        private sealed class VariableIdValidator
        {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsTargetVariable(Variable v)
            {
                return v.id == thisVariableID;
            }
        }
    }
}

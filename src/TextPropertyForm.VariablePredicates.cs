/*
 * Supplies true/false tests on CommonClass.Variable objects for this form. Two instance methods
 * compare a variable's sharename with the text the share name combo box shows at call time, so
 * their answer follows whatever the user has typed or picked. Each nested class carries one public
 * thisVariableID field and tests whether a variable's id equals it. A caller must set that field
 * before using the test, since an unassigned int field is 0 and would match only variables whose
 * id is 0. Every method is marked NoInlining, so the JIT never inlines it into its callers.
 */
namespace LannoVel {
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public partial class TextPropertyForm : Form {
        /// <summary>
        /// The combo text is read on each call, and string == compares by value, ordinal and
        /// case-sensitive: "Shared" does not match "shared", and a null sharename matches only a
        /// null Text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsSharenameSelected(CommonClass.Variable variable) {
            return (variable.sharename == this.shareNameComboBox.Text);
        }

        /// <summary>
        /// Gives the same result as IsSharenameSelected for every variable and combo text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsShareNameMatch(CommonClass.Variable variable) {
            return (variable.sharename == this.shareNameComboBox.Text);
        }

        /// <summary>
        /// One instance tests for one id; searching for another id needs either a new instance or
        /// an assignment to thisVariableID before the next use.
        /// </summary>
        private sealed class VariableIdSearchState {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasVariableId(CommonClass.Variable v) {
                return (v.id == this.thisVariableID);
            }
        }

        private sealed class VariableIdFinderState {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasVariableId(CommonClass.Variable v) {
                return (v.id == this.thisVariableID);
            }
        }

        private sealed class VariableFinder {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasVariableId(CommonClass.Variable v) {
                return (v.id == this.thisVariableID);
            }
        }

        private sealed class FieldMappingMatcher {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasVariableId(CommonClass.Variable v) {
                return (v.id == this.thisVariableID);
            }
        }

        private sealed class TextValueMatcher {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasVariableId(CommonClass.Variable v) {
                return (v.id == this.thisVariableID);
            }
        }

        private sealed class DateTimeTypeMatcher {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasVariableId(CommonClass.Variable v) {
                return (v.id == this.thisVariableID);
            }
        }

        private sealed class ShareVariableLocator {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasVariableId(CommonClass.Variable v) {
                return (v.id == this.thisVariableID);
            }
        }

        /// <summary>
        /// HasVariableId and IsSameVariableId run the same comparison against the same field, so
        /// they answer alike for any variable.
        /// </summary>
        private sealed class ExistingShareLocator {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasVariableId(CommonClass.Variable v) {
                return (v.id == this.thisVariableID);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsSameVariableId(CommonClass.Variable v) {
                return (v.id == this.thisVariableID);
            }
        }

        private sealed class UnshareLocator {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasVariableId(CommonClass.Variable v) {
                return (v.id == this.thisVariableID);
            }
        }

        /// <summary>
        /// As in ExistingShareLocator, both methods below return the same result for a given
        /// variable and field value.
        /// </summary>
        private sealed class ShareReleaseLocator {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasVariableId(CommonClass.Variable v) {
                return (v.id == this.thisVariableID);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool IsSameVariableId(CommonClass.Variable v) {
                return (v.id == this.thisVariableID);
            }
        }

        private sealed class VariableEditLocator {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasVariableId(CommonClass.Variable v) {
                return (v.id == this.thisVariableID);
            }
        }

        /// <summary>
        /// Plain int equality with no range check, so negative or zero ids match exactly like any
        /// other value.
        /// </summary>
        private sealed class VariableIdValidateState {
            public int thisVariableID;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal bool HasVariableId(CommonClass.Variable v) {
                return (v.id == this.thisVariableID);
            }
        }
    }
}

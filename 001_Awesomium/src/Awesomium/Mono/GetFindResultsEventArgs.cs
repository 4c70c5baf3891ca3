/*
 * Carries one progress report for a text search. It holds the ID of the request it answers, the
 * number of matches, and the bounds and ordinal of the selected match. It also says whether more
 * reports will follow. All values are fixed at construction.
 */
#region Using Directives

using System;
#endregion

namespace Awesomium.Mono {
    /// Event data passed to a GetFindResults event handler.
    public class GetFindResultsEventArgs : EventArgs {
        int requestId;
        int numMatches;
        AweRect selection;
        int curMatch;
        bool finalUpdate;
    
        /// Initializes a new instance of GetFindResultsEventArgs.
        public GetFindResultsEventArgs(int requestID, int numMatches, AweRect selection, int curMatch, bool finalUpdate) {
            // Values are stored as given, with no range checks on counts or ordinals.
            this.requestId = requestID;
            this.numMatches = numMatches;
            this.selection = selection;
            this.curMatch = curMatch;
            this.finalUpdate = finalUpdate;
        }

        /// The ID of the triggering Find request.
        public int RequestID {
            get { return requestId; }
        }

        /// The current number of matched strings.
        public int NumberOfMatches {
            get { return numMatches; }
        }

        /// This will be the bounds of the current selection.
        public AweRect Selection {
            get { return selection; }
        }

        /// This is the ordinal of the match currently selected.
        public int CurrentMatch {
            get { return curMatch; }
        }
    
        /// Whether this is the final update to results for this search.
        public bool IsFinalUpdate {
            // Earlier reports for the same RequestID can be superseded until one arrives with this
            // set to true.
            get { return finalUpdate; }
        }
    }
}

/*
 * Groups the TalkPairs offered at one point of a conversation and filters them by availability.
 * Convenience constructors build one to three plain pairs or wrap given pairs. GetAvailablePairs
 * returns the pairs whose IsAvailable check passes, keeping their original order.
 */
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts
{
    public class TalkTree
    {
        /// <summary>
        /// The caller's list is stored by reference, so later changes to that list change this
        /// tree.
        /// </summary>
        public TalkTree(List<TalkPair> pairs)
        {
            _pairs = pairs;
        }

        public TalkTree(string question, string answer)
        {
            _pairs = new List<TalkPair>();
            _pairs.Add(new TalkPair(question, answer));
        }

        public TalkTree(string question1, string answer1, string question2, string answer2)
        {
            _pairs = new List<TalkPair>();
            _pairs.Add(new TalkPair(question1, answer1));
            _pairs.Add(new TalkPair(question2, answer2));
        }

        public TalkTree(string question1, string answer1, string question2, string answer2, string question3, string answer3)
        {
            _pairs = new List<TalkPair>();
            _pairs.Add(new TalkPair(question1, answer1));
            _pairs.Add(new TalkPair(question2, answer2));
            _pairs.Add(new TalkPair(question3, answer3));
        }

        public TalkTree(TalkPair talkPair1, TalkPair talkPair2)
        {
            _pairs = new List<TalkPair>
                     {
                         talkPair1, talkPair2
                     };
        }

        public TalkTree(TalkPair talkPair1, TalkPair talkPair2, TalkPair talkPair3)
        {
            _pairs = new List<TalkPair>
                     {
                         talkPair1, talkPair2, talkPair3
                     };
        }

        private List<TalkPair> _pairs { get; set; }

        /// <summary>
        /// A new list is built on every call, so callers can modify it without touching _pairs. For
        /// pairs A (no key), B (missing key) and C (no key), the result is A, C. An empty list
        /// comes back when no pair passes.
        /// </summary>
        public List<TalkPair> GetAvailablePairs()
        {
            return _pairs.Where(p => p.IsAvailable()).ToList();
        }
    }
}

/*
 * Holds one question and answer line of a conversation. It can be gated by an access key, carry a
 * reward key, or open a nested TalkTree branch.
 */
using System.Collections.Generic;

namespace Assets.Scripts
{
    public class TalkPair
    {
        public TalkPair(string question, string answer)
        {
            Question = question;
            Answer = answer;
        }
        
        /// <summary>
        /// AccessKey and RewardKey have private setters, so only this constructor can set them.
        /// </summary>
        public TalkPair(string question, string answer, string accessKey, string rewardKey)
        {
            Question = question;
            Answer = answer;
            AccessKey = accessKey;
            RewardKey = rewardKey;
        }

        public TalkPair(string question, string answer, TalkTree branch)
        {
            Question = question;
            Answer = answer;
            Branch = branch;
        }

        public string Question { get; set; }

        public string Answer { get; set; }

        public List<string> NextAnswers { get; set; }

        public TalkTree Branch { get; set; }

        public string AccessKey { get; private set; }

        public string RewardKey { get; private set; }

        /// <summary>
        /// A pair without an AccessKey is always available. Otherwise it depends on Keys.Contains,
        /// so a pair with AccessKey "door" shows only once Keys holds "door".
        /// </summary>
        public bool IsAvailable()
        {
            return AccessKey == null || Keys.Contains(AccessKey);
        }
    }
}

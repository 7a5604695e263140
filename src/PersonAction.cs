/*
 * Base for a menu action: Activate runs the subclass's OnActivate and then collects RewardKey if
 * set, and IsAvailable hides the action until its AccessKey is collected.
 */
namespace Assets.Scripts
{
    public abstract class PersonAction
    {
        public string Title { get; set; }
        public string AccessKey { get; set; }
        public string RewardKey { get; set; }

        public void Activate()
        {
            OnActivate();

            if (RewardKey != null)
            {
                Keys.Collect(RewardKey);
            }
        }

        public abstract void OnActivate();

        public bool IsAvailable()
        {
            return AccessKey == null || Keys.Contains(AccessKey);
        }
    }
}

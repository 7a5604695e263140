/*
 * Holds a character's displayed details and menu actions, loaded once in Awake from
 * PersonActionsStore; GetAvailableActions re-filters them by collected keys on every call.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Utils;

namespace Assets.Scripts
{
    public class Person : MonoBehaviourBase
    {
        private List<PersonAction> _actions;

        public string Name;
        public string Job;
        public string Health = "healthy";
        public string Status;
        public PersonLine Line;

        public void Awake()
        {
            _actions = PersonActionsStore.Get(this);
        }

        public List<PersonAction> GetAvailableActions()
        {
            return _actions.Where(a => a.IsAvailable()).ToList();
        }
    }
}

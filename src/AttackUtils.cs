using System.Collections.Generic;

public class AttackUtils
{
    /// <summary>
    /// Lets each unit or shield be hit once, until cleared.
    /// </summary>
    public class AttackRangeFilter
    {
        List<UnityEngine.Object> _hit = new List<UnityEngine.Object>();

        public void Clear()
        {
            _hit.Clear();
        }

        /// <summary>
        /// Forgets the ones that are gone.
        /// </summary>
        public void ClearNull()
        {
            _hit.RemoveAll(o => o == null);
        }

        /// <summary>
        /// True the first time a unit or shield is tested.
        /// </summary>
        public bool Test(ref TargetPick pick)
        {
            UnityEngine.Object key = pick.shield != null ? (UnityEngine.Object)pick.shield : pick.unit;
            if (key == null || _hit.Contains(key))
            {
                return false;
            }
            _hit.Add(key);
            return true;
        }
    }
}

// Stand-in for the off-screen indicator asset (not served here): the targets it tracks, with their kinds.
using System.Collections.Generic;
using UnityEngine;

namespace Greyman
{
    public class OffScreenIndicator : MonoBehaviour
    {
        public readonly Dictionary<Transform, int> targets = new Dictionary<Transform, int>();

        public void AddIndicator(Transform target, int indicatorID)
        {
            targets[target] = indicatorID;
            print("OffScreenIndicator: tracking " + target.name + " as kind " + indicatorID);
        }

        public void RemoveIndicator(Transform target)
        {
            targets.Remove(target);
            print("OffScreenIndicator: removed " + target.name);
        }
    }
}

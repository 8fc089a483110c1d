/*
 * A chip show state whose direction transform is always null.
 */
using UnityEngine;

namespace Mechanics.ConnectAPlug
{
    public class CableShowSettings : InsertChip.ChipShowState
    {
        protected override Transform GetTransformForDirection(){
            return null;
        }
    }
}

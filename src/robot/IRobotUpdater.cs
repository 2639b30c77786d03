/*
 * Contract that exposes a general id and applies a typed operation to a general.
 */
using UnityEngine;

namespace robot
{
    public interface IRobotUpdater
    {
        int getRobotGeneralId();

        void UpdateGeneral(RobotOperationType type, int generalId);
    }
}

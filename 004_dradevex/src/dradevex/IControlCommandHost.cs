/*
 * Hosts add their control commands to a caller-supplied list.
 */
using System.Collections.Generic;
using valderen.fileaccess;

namespace dradevex
{
    public interface IControlCommandHost
    {
        void GetControlCommands(List<ControlCommand> result);
    }
}

// Stand-in for the host's Office core interop (Microsoft.Office.Core), declaring only the
// members the add-in calls. The host creates and fills the list; the add-in enumerates it.
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public class COMAddIn
    {
        public string Description { get; set; }
    }

    public class COMAddIns : List<COMAddIn>
    {
    }
}

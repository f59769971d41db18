// Stand-in for the host's UI framework ReflectionStudio.Core: the base of every report screen,
// which the host sets up with its dictionary and then shows.
using System.Collections.Generic;
using System.Windows.Controls;

namespace ReflectionStudio.Components.UserControls
{
    public class DocumentBase : UserControl
    {
        public virtual void SetUp(Dictionary<string, object> dicParamater)
        {
        }
    }
}

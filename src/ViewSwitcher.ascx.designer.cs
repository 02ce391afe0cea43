#pragma warning disable 1591

namespace Dashboard {
    
    
    public partial class ViewSwitcher {
    }
}

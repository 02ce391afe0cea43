/*
 * Hovering a navigation button shows its title in the info text, and choosing a clustering result
 * in the data tree loads it into the result view.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

using NokolaNavi;
using Divelements.SandDock;
using Dashboard.ClusteringSvc;

namespace Dashboard
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
        }

        private void NaviButton_MouseMove(object sender, MouseEventArgs e)
        {
            NaviButton btn = sender as NaviButton;
            if (btn == null)
                return;

            textInfo.Text = btn.Title;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The tree's selection event is subscribed when the page loads, not in the
            // constructor.
            treeData.ClusterResultSelected += new OnClusterResultSelected(treeData_ClusterResultSelected);
        }

        void treeData_ClusterResultSelected(DocumentClusteringOutput output)
        {
            clusterResultView.LoadClusterResult(output);
        }
    }
}

/*
 * Declares callback signatures for selection events: a cluster or document passes its integer ID,
 * and a chosen result passes the clustering service's output.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Dashboard.SettingSvc;
using System.ServiceModel;

namespace Dashboard
{
    public delegate void OnClusterNodeSelected(int clusterID);
    public delegate void OnDocNodeSelected(int docID);
    public delegate void OnClusterResultSelected(Dashboard.ClusteringSvc.DocumentClusteringOutput output);
    /// <summary>
    /// Takes no arguments, so handlers receive no context with the switch.
    /// </summary>
    public delegate void OnSwitchToClusterTopView();

}

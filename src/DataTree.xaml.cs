/*
 * Fills a navigation tree with three root nodes and lists saved clustering results under
 * "Clusters". When one is clicked, it fetches that result and passes it out through
 * ClusterResultSelected. The work is a chain of async callbacks. On Loaded it requests four
 * settings; their arrival triggers the request for result names, which become clickable child
 * nodes. A click requests that run's output using all four settings. The settings dictionary is
 * filled in the first callback and read by later ones.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

using System.Collections.Generic;

using Dashboard.ClusteringSvc;

using Dashboard.SettingSvc;
using System.Collections.ObjectModel;

namespace Dashboard {
    public partial class MyDataTree : UserControl {
        public event OnClusterResultSelected ClusterResultSelected;

        /// <summary>
        /// Null until GetSettingsCompleted runs; afterwards it holds the service's values under the
        /// four key constants below.
        /// </summary>
        Dictionary<string, string> settings;

        /// <summary>
        /// These strings are both sent to the settings service and used to read its reply.
        /// </summary>
        private const string ClusterResultConnNameKey = "ClusterResultConnName";
        private const string ClusterResultTableNameKey = "ClusterResultTableName";
        private const string ClusterResultNameFieldKey = "ClusterResultNameField";
        private const string ClusterResultOutputFieldKey = "ClusterResultOutputField";

        public MyDataTree() {
            InitializeComponent();

            this.Loaded += new System.Windows.RoutedEventHandler(MyDataTree_Loaded); 
        }

        private void MyDataTree_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            // Clearing first means a repeated Loaded event rebuilds the roots instead of adding
            // duplicates.
            treeData.Nodes.Clear();

            // The "Clusters" title is what the result-names callback searches for to find where to
            // add children.
            treeData.Nodes.Add(new Liquid.Node("Clusters", "Clusters"));

            treeData.Nodes.Add(new Liquid.Node("Reports", "Reports"));

            treeData.Nodes.Add(new Liquid.Node("Networks", "Networks"));

            ObservableCollection<string> keys = new ObservableCollection<string>();
            keys.Add(ClusterResultConnNameKey);
            keys.Add(ClusterResultTableNameKey);
            keys.Add(ClusterResultNameFieldKey);
            keys.Add(ClusterResultOutputFieldKey);

            ServerSettingsClient ssClient = new ServerSettingsClient();
            ssClient.GetSettingsCompleted += new EventHandler<GetSettingsCompletedEventArgs>(client_GetSettingsCompleted);

            ssClient.GetSettingsAsync(keys);
        }

        private void client_GetSettingsCompleted(object sender, GetSettingsCompletedEventArgs e) {
            settings = e.Result;

            ClusteringServiceClient clustClient = new ClusteringServiceClient();

            // Each of these keys must be present in the reply, or the indexer throws
            // KeyNotFoundException.
            string connName = settings[ClusterResultConnNameKey];
            string tableName = settings[ClusterResultTableNameKey];
            string nameField = settings[ClusterResultNameFieldKey];

            clustClient.GetClusteringResultNamesCompleted += new EventHandler<GetClusteringResultNamesCompletedEventArgs>(client_GetClusteringResultNamesCompleted);

            // Listing names needs only the connection, table and name field; the output field is
            // read later, on click.
            clustClient.GetClusteringResultNamesAsync(connName, tableName, nameField);

        }

        void client_GetClusteringResultNamesCompleted(object sender, GetClusteringResultNamesCompletedEventArgs e) {
            Liquid.Node clusterRootNode = null;
            // The root is found by matching its title, not by a stored reference.
            foreach (Liquid.Node n in treeData.Nodes) { 
                if (n.Title == "Clusters") {
                    clusterRootNode = n;
                    break;
                }               
            }

            if (clusterRootNode != null) {
                // A failed call or a null result leaves the Clusters root empty and unexpanded.
                if (e.Error == null && e.Result != null) {
                    clusterRootNode.HasChildren = true;
                    // Each name serves as both the node id and its title; a repeated name gives a
                    // repeated node.
                    foreach (string clustStratName in e.Result) {
                        Liquid.Node node = new Liquid.Node(clustStratName, clustStratName);
                        clusterRootNode.Nodes.Add(node);

                        node.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(clusterTn_MouseLeftButtonDown);
                    }

                    clusterRootNode.IsExpanded = true;
                    clusterRootNode.ExpandAll();
                }
            }

        }

        void clusterTn_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            Liquid.Node tn = sender as Liquid.Node;
            // The node title is the run name sent to the service; a node with an empty title is
            // ignored.
            if (tn != null && !string.IsNullOrEmpty(tn.Title)) { 
                string clusterRunName = tn.Title;

                //get cluster info from webservice 
                string connName = settings[ClusterResultConnNameKey];
                string tableName = settings[ClusterResultTableNameKey];
                string nameField = settings[ClusterResultNameFieldKey];
                // Fetching output needs the fourth setting, which the name listing did not use.
                string outputField = settings[ClusterResultOutputFieldKey];

                ClusteringServiceClient gcClient = new ClusteringServiceClient();
                gcClient.GetClusteringOutputCompleted += new EventHandler<GetClusteringOutputCompletedEventArgs>(client_GetClusteringOutputCompleted);

                gcClient.GetClusteringOutputAsync(connName, tableName, nameField, outputField, clusterRunName);
            }
        }

        void client_GetClusteringOutputCompleted(object sender, GetClusteringOutputCompletedEventArgs e) {
            // Errors go to a message box. A successful result is forwarded only if a handler is
            // attached; otherwise it is dropped.
            if (e.Error != null) {
                MessageBox.Show(e.Error.Message);
            } else if (ClusterResultSelected != null) {
                ClusterResultSelected(e.Result);
            }
        }


    }
}

/*
 * Shows one clustering result in three views (a document grid, a network run by a simulation and a
 * dendrogram), with a term grid beside them. LoadClusterResult stores the result in _Output and
 * fills every view. The network first shows one vertex per cluster. Selecting a cluster vertex
 * swaps in a network of that cluster's documents and narrows the term grid to that cluster. When
 * the term grid asks to return to the top view, the grid, the term grid and the cluster network
 * are rebuilt from the stored result. Three radio buttons keep at most one view visible.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using NokolaNavi;
using Divelements.SandDock;
using Dashboard.ClusteringSvc;
using UI.NetworkDiagram;
using System.Linq;


namespace Dashboard
{
    public partial class ClusterResultView : UserControl
    {
       /// <summary>
       /// Latest result passed to LoadClusterResult, and null until then; both event handlers read
       /// it.
       /// </summary>
       private DocumentClusteringOutput _Output;

       public ClusterResultView()
       {
           InitializeComponent();

           // The term grid raises this when its all-clusters text is clicked, and the network
           // raises node selection with an entity type string and an ID.
           termGrid.SwitchToClusterTopView += new OnSwitchToClusterTopView(termGrid_SwitchToClusterTopView);
           clusterNetwork.NetworkNodeSelected += new OnNetworkNodeSelected(clusterNetwork_NetworkNodeSelected);
       }

       void termGrid_SwitchToClusterTopView()
       {
 	        // A request that arrives before any result is loaded is ignored. The dendrogram is not
 	        // reloaded, because selecting a cluster changes only the network and the term grid.
 	        if(_Output!=null)
            {
                clusterGrid.LoadClusterResult(_Output);
                termGrid.LoadTermGridResult(_Output);
                LoadClusterNetwork(_Output);
            }
       }
        
       /// <summary>
       /// _Output is set before the views load, so later node selections and return-to-top requests
       /// read this same result.
       /// </summary>
       public void LoadClusterResult(DocumentClusteringOutput output)
       {
           _Output = output;
           clusterGrid.LoadClusterResult(_Output);
           termGrid.LoadTermGridResult(_Output);
           LoadClusterNetwork(_Output);

           clusterDendrogram.LoadClusterData(_Output);
       }
        

        
        /// <summary>
        /// Builds a ClusterNode per cluster, keyed by cluster ID. Each node holds the cluster's
        /// diameter, label, documents and titles, plus a distance for every ordered pair of
        /// distinct documents in the cluster.
        /// </summary>
        private Dictionary<int, ClusterNode> ToNetworkNodes(DocumentClusteringOutput output)
        {
            Dictionary<int, ClusterNode> nodes = new Dictionary<int, ClusterNode>();

            foreach (int clusterID in output.ClusteredDocs.Keys)
            {
                double diameter = output.ClusterDiameters[clusterID];
                string label = output.ClusterLabels[clusterID];
                List<int> docs = output.ClusteredDocs[clusterID].ToList();
                Dictionary<int, string> docTitles = new Dictionary<int,string>();
                Dictionary<int, Dictionary<int, double>> docDistances=new  Dictionary<int,Dictionary<int,double>>();
                

                foreach (int iDoc in docs)
                {
                    docTitles.Add(iDoc, output.DocTitles[iDoc]);

                    Dictionary<int, double> iDocDistances = new Dictionary<int, double>();

                    foreach (int jDoc in docs)
                    {
                        if (jDoc != iDoc)
                        {
                            // A pair found in DocDocDistances in neither orientation gets distance
                            // 1. Otherwise the forward entry [iDoc][jDoc] is preferred over the
                            // reverse one, so the lookup works whether the stored distances cover
                            // both orientations or only one.
                            double jDist = 1;
                            if (output.DocDocDistances.ContainsKey(iDoc)
                                && output.DocDocDistances[iDoc].ContainsKey(jDoc))
                                jDist = output.DocDocDistances[iDoc][jDoc];
                            else if (output.DocDocDistances.ContainsKey(jDoc)
                                     && output.DocDocDistances[jDoc].ContainsKey(iDoc))
                                jDist = output.DocDocDistances[jDoc][iDoc];

                            // Document IDs within a cluster must be distinct, since Add throws on
                            // a duplicate key.
                            iDocDistances.Add(jDoc, jDist);
                        }
                    }

                    docDistances.Add(iDoc,iDocDistances);
                }

                ClusterNode node = new ClusterNode();
                node.BindData(clusterID, diameter, label, docs, docTitles, docDistances);

                nodes.Add(clusterID, node);
            }

            return nodes;
        }

        /// <summary>
        /// Replaces the network's data with cluster vertices and edges between clusters, then
        /// restarts its simulation.
        /// </summary>
        private void LoadClusterNetwork(DocumentClusteringOutput output)
        {
            Dictionary<int, Vertice> vertices;
            List<Edge> edges;

            GetNetworkBetweenClusters(output, out vertices, out edges);
           
            clusterNetwork.BindNetworkData(vertices.Values.ToList(), edges);
            clusterNetwork.StartSimulation();
        }

        //For NetworkCanvas Event Handling
        private void clusterNetwork_NetworkNodeSelected(string entityType, int entityID)
        {
            // Only vertices created with type "cluster" lead to a drill-down. Document vertices
            // carry "doc" and are ignored, so the document network has no further level.
            if (entityType == "cluster")
            {
                Dictionary<int, Vertice> vertices;
                List<Edge> edges;

                // The entity ID is the cluster ID given to the Vertice constructor. It selects
                // which cluster's documents replace the network and which cluster's terms fill the
                // term grid.
                GetNetworkBetweenDocument(_Output,entityID, out vertices, out edges);

                clusterNetwork.BindNetworkData(vertices.Values.ToList(), edges);
                clusterNetwork.StartSimulation();


                termGrid.LoadTermGridResultForCluster(entityID);
            }
        }

        /// <summary>
        /// Builds one vertex per cluster and one edge per unordered cluster pair. Each edge is
        /// weighted by the smallest distance between any document of one cluster and any document
        /// of the other.
        /// </summary>
        void GetNetworkBetweenClusters(DocumentClusteringOutput output, out Dictionary<int, Vertice> vertices, out List<Edge> edges)
        {
            vertices = new Dictionary<int, Vertice>();
            edges = new List<Edge>();

            Dictionary<int, Dictionary<int, double>> clusterDistances = new Dictionary<int, Dictionary<int, double>>();

            foreach (int iCluster in output.ClusteredDocs.Keys)
            {
                List<int> iDocs = output.ClusteredDocs[iCluster].ToList();
                Dictionary<int, double> iClusterDistances = new Dictionary<int, double>();

                foreach (int jCluster in output.ClusteredDocs.Keys)
                {
                    if (jCluster != iCluster)
                    {
                        List<int> jDocs = output.ClusteredDocs[jCluster].ToList();

                        // Starts at positive infinity so the first document pair always lowers it;
                        // if either cluster has no documents it stays infinite. Example: clusters
                        // with documents {1,2} and {3}, where 1–3 is 0.4 and 2–3 is missing (so
                        // 1), give 0.4.
                        double jClusterDist = double.PositiveInfinity;

                        foreach (int iDoc in iDocs)
                        {
                            foreach (int jDoc in jDocs)
                            {
                                double dist = 1;
                                if (output.DocDocDistances.ContainsKey(iDoc)
                                    && output.DocDocDistances[iDoc].ContainsKey(jDoc))
                                    dist = output.DocDocDistances[iDoc][jDoc];
                                else if (output.DocDocDistances.ContainsKey(jDoc)
                                         && output.DocDocDistances[jDoc].ContainsKey(iDoc))
                                    dist = output.DocDocDistances[jDoc][iDoc];

                                if (dist < jClusterDist)
                                    jClusterDist = dist;
                            }
                        }

                        iClusterDistances.Add(jCluster, jClusterDist);
                    }
                }

                clusterDistances.Add(iCluster, iClusterDistances);
            }

            foreach (int cluster in output.ClusteredDocs.Keys)
            {
                // The vertex takes the cluster diameter as its numeric value and "cluster" as its
                // entity type, which the selection handler checks.
                Vertice v = new Vertice(cluster, "Cluster " + cluster.ToString(), output.ClusterLabels[cluster], output.ClusterDiameters[cluster], "cluster",cluster);
                vertices.Add(v.VerticeID, v);
            }

            // Each unordered pair appears twice in clusterDistances. The scan below finds the edge
            // added on the first visit and skips the second, so an edge keeps the distance from
            // the first direction visited. The same Vertice objects from vertices are reused for
            // every pair, so the comparisons match the objects stored in earlier edges.
            foreach(int iCluster in clusterDistances.Keys)
            {
                Vertice iVertice = vertices[iCluster];

                foreach (int jCluster in clusterDistances[iCluster].Keys)
                {
                    Vertice jVertice = vertices[jCluster];

                    //确保只有一条边
                    bool edgeExists = false;
                    foreach (Edge edge in edges)
                    {
                        if (edge.FromVertice == iVertice && edge.ToVertice == jVertice)
                        {
                            edgeExists = true;
                            break;
                        }
                        else if (edge.FromVertice == jVertice && edge.ToVertice == iVertice)
                        {
                            edgeExists = true;
                            break;
                        }
                    }

                    if (!edgeExists)
                    {
                        Edge edge = new Edge(iVertice, jVertice, clusterDistances[iCluster][jCluster], "");
                        edges.Add(edge);
                    }
                }
            }
        }

        /// <summary>
        /// Same shape as the cluster network, but for one cluster: a vertex per document with value
        /// 1 and type "doc", and one edge per document pair weighted by their distance, which is 1
        /// when absent. clusterID must be a key of ClusteredDocs.
        /// </summary>
        void GetNetworkBetweenDocument(DocumentClusteringOutput output, int clusterID,out Dictionary<int, Vertice> vertices, out  List<Edge> edges)
        {
            vertices = new Dictionary<int, Vertice>();
            edges = new List<Edge>();

            Dictionary<int, Dictionary<int, double>> docDistances = new Dictionary<int, Dictionary<int, double>>();
            List<int> docs = output.ClusteredDocs[clusterID].ToList();

            foreach (int iDoc in docs)
            {
                Dictionary<int, double> iDocDistances = new Dictionary<int,double>();

                foreach (int jDoc in docs)
                {
                    if (iDoc != jDoc)
                    {
                        double dist=1;

                        if (output.DocDocDistances.ContainsKey(iDoc)
                            && output.DocDocDistances[iDoc].ContainsKey(jDoc))
                            dist = output.DocDocDistances[iDoc][jDoc];
                        else if (output.DocDocDistances.ContainsKey(jDoc)
                                 && output.DocDocDistances[jDoc].ContainsKey(iDoc))
                            dist = output.DocDocDistances[jDoc][iDoc];

                        iDocDistances.Add(jDoc, dist);
                    }
                }

                docDistances.Add(iDoc, iDocDistances);
            }

            foreach (int doc in docs)
            {
                Vertice v = new Vertice(doc, "Doc " + doc.ToString(), output.DocTitles[doc], 1, "doc", doc);
                vertices.Add(v.VerticeID, v);
            }

            // As with clusters, each pair is reached from both ends, and only the first visit adds
            // an edge.
            foreach (int iDoc in docDistances.Keys)
            {
                Vertice iVertice = vertices[iDoc];

                foreach (int jDoc in docDistances[iDoc].Keys)
                {
                    Vertice jVertice = vertices[jDoc];

                    bool edgeExists = false;
                    foreach (Edge edge in edges)
                    {
                        if (edge.FromVertice == iVertice && edge.ToVertice == jVertice)
                        {
                            edgeExists = true;
                            break;
                        }
                        else if (edge.FromVertice == jVertice && edge.ToVertice == iVertice)
                        {
                            edgeExists = true;
                            break;
                        }
                    }

                    if (!edgeExists)
                    {
                        Edge edge = new Edge(iVertice, jVertice, docDistances[iDoc][jDoc],"");
                        edges.Add(edge);
                    }
                }
            }
        }

        /// <summary>
        /// Checking one of the three radio buttons unchecks the other two and shows only its own
        /// view. Unchecking it hides its own view, which leaves no view visible.
        /// </summary>
        private void rdGridView_Click(object sender, RoutedEventArgs e)
        {
            if (rdGridView.IsChecked.Value)
            {
                rdNetworkView.IsChecked = false;
                rdDendrogram.IsChecked = false;
                clusterGrid.Visibility = Visibility.Visible;
                clusterNetwork.Visibility = Visibility.Collapsed;
                clusterDendrogram.Visibility = Visibility.Collapsed;
            }
            else
            {
                clusterGrid.Visibility = Visibility.Collapsed;
            }
        }

        private void rdNetworkView_Click(object sender, RoutedEventArgs e)
        {
            if (rdNetworkView.IsChecked.Value)
            {
                rdGridView.IsChecked = false;
                rdDendrogram.IsChecked = false;
                clusterGrid.Visibility = Visibility.Collapsed;
                clusterNetwork.Visibility = Visibility.Visible;
                clusterDendrogram.Visibility = Visibility.Collapsed;
                // The simulation restarts each time the network view is checked.
                clusterNetwork.StartSimulation();
            }
            else
            {
                clusterNetwork.Visibility = Visibility.Collapsed;
            }
        }

        private void rdDendrogram_Click(object sender, RoutedEventArgs e)
        {
            if (rdDendrogram.IsChecked.Value)
            {
                rdGridView.IsChecked = false;
                rdNetworkView.IsChecked = false;
                clusterDendrogram.Visibility = Visibility.Visible;
                clusterNetwork.Visibility = Visibility.Collapsed;
                clusterGrid.Visibility = Visibility.Collapsed;
            }
            else
            {
                clusterDendrogram.Visibility = Visibility.Collapsed;
            }
        }
    }

}

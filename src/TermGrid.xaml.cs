/*
 * Adds up term statistics from a clustering result and shows them in a data grid, either across
 * all clusters or for one cluster. LoadTermGridResult fills termDetails with one table per cluster
 * plus a combined table under key 0, and shows the combined one. LoadTermGridResultForCluster
 * switches to one cluster's table and shows its label. Clicking the all-clusters text switches
 * back and raises SwitchToClusterTopView so the host can restore its top view.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;

using NokolaNavi;
using Dashboard.ClusteringSvc;

namespace Dashboard
{
    /// <summary>
    /// One grid row per term. Freq sums the term's counts over the documents in scope, Docs counts
    /// those documents, and Weight and Word come from the result's term tables.
    /// </summary>
    public class TermDetail 
    {
        public int TermID { get; set; }
        
        public string Word { get; set; }

        public int Freq { get; set; }

        public int Docs { get; set; }
        
        public double Weight { get; set; }
    }

    /// <summary>
    /// One grid row per clustered document, filled by ClusterGrid.
    /// </summary>
    public class DocumentDetail 
    {
        public int ClusterID { get; set; }

        public string ClusterDesc { get; set; }

        public int DocID { get; set; }

        public string Title { get; set; }
    }

    public partial class TermGrid : UserControl
    {
        public event OnSwitchToClusterTopView SwitchToClusterTopView;

        public TermGrid()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every document in ClusteredDocs must be a key of DocTermFreqs, and each of its terms
        /// must be a key of TermWeights and AllTerms.
        /// </summary>
        public void LoadTermGridResult(DocumentClusteringOutput output)
        {
           termDetails=new Dictionary<int,Dictionary<int,TermDetail>>();
           Dictionary<int, TermDetail> all = new Dictionary<int, TermDetail>();

           foreach (int clusterID in output.ClusteredDocs.Keys)
           {
               Dictionary<int, TermDetail> clusterTerms = new Dictionary<int, TermDetail>();

               foreach(int docID in output.ClusteredDocs[clusterID])
               {
                   foreach(int termID in output.DocTermFreqs[docID].Keys)
                   {
                       // Example: term 7 counted 3 times in document 1 and 2 times in document 2
                       // of the same cluster ends with Docs 2 and Freq 5. The combined table below
                       // adds the same counts across all clusters.
                       if(clusterTerms.ContainsKey(termID))
                       {
                           TermDetail td=clusterTerms[termID];
                           td.Docs+=1;
                           td.Freq+=output.DocTermFreqs[docID][termID];
                       }
                       else
                       {
                           TermDetail td = new TermDetail() { Docs = 1, Freq = output.DocTermFreqs[docID][termID], TermID = termID,
                                                              Weight = output.TermWeights[termID], Word = output.AllTerms[termID] };
                           clusterTerms.Add(termID, td);
                       }

                       if (all.ContainsKey(termID))
                       {
                           TermDetail td = all[termID];
                           td.Docs += 1;
                           td.Freq += output.DocTermFreqs[docID][termID];
                       }
                       else
                       {
                           TermDetail td = new TermDetail()
                           {
                               Docs = 1,
                               Freq = output.DocTermFreqs[docID][termID],
                               TermID = termID,
                               Weight = output.TermWeights[termID],
                               Word = output.AllTerms[termID]
                           };
                           all.Add(termID, td);
                       }
                   }
               }

               termDetails.Add(clusterID, clusterTerms);
           }

           // Key 0 holds the combined table, which the all-clusters click reads back.
           termDetails.Add(0, all);

           dgTermGrid.ItemsSource = all.Values;
        }

        public void LoadTermGridResultForCluster(int clusterID)
        {
            // Before any result is loaded, or for an unknown cluster ID, the grid is left as it
            // is.
            if (termDetails != null && termDetails.ContainsKey(clusterID))
            {
                dgTermGrid.ItemsSource = termDetails[clusterID].Values;
                txtAllCluster.TextDecorations = TextDecorations.Underline;
                txtSingleCluster.Visibility = Visibility.Visible;
                txtSingleCluster.Text = "Cluster #" + clusterID.ToString();
            }
        }

        /// <summary>
        /// The underline marks the all-clusters text as clickable while one cluster is shown;
        /// clearing it marks the combined view as the current one.
        /// </summary>
        private void txtAllCluster_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            txtAllCluster.TextDecorations = null;
            txtSingleCluster.Visibility = Visibility.Collapsed;

            if(termDetails!=null && termDetails.ContainsKey(0))
                dgTermGrid.ItemsSource = termDetails[0].Values;

            if (SwitchToClusterTopView != null)
                SwitchToClusterTopView();
        }

        /// <summary>
        /// Term tables keyed by cluster ID, rebuilt on each LoadTermGridResult; null until the
        /// first load.
        /// </summary>
        Dictionary<int, Dictionary<int, TermDetail>> termDetails;
    }
}

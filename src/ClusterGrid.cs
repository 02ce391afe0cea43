/*
 * Flattens a clustering result into one row per document, giving its cluster ID, a cluster
 * description and the document title, and binds those rows to the data grid.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using NokolaNavi;
using Dashboard.ClusteringSvc;

namespace Dashboard
{
    public partial class ClusterGrid : UserControl
    {
        public ClusterGrid()
        {
            InitializeComponent();
        }

        public void LoadClusterResult(DocumentClusteringOutput result)
        {
            List<DocumentDetail> docs = new List<DocumentDetail>();

            foreach (int clusterID in result.ClusteredDocs.Keys)
            {
                // The description joins the ID, the diameter rounded to two places and the label,
                // so cluster 3 with diameter 0.4567 and label "energy" gives "3 (0.46): energy".
                // Every cluster ID must also be a key of ClusterDiameters and ClusterLabels.
                string clusterName = string.Format("{0} ({1}): {2}",clusterID,Math.Round(result.ClusterDiameters[clusterID],2),result.ClusterLabels[clusterID]);

                foreach (int doc in result.ClusteredDocs[clusterID])
                {
                    DocumentDetail  dd = new DocumentDetail() 
                                             { ClusterID = clusterID, ClusterDesc = clusterName, 
                                               DocID = doc, Title = result.DocTitles[doc] };

                    docs.Add(dd);

                }
            }

            dgClusters.ItemsSource = docs;
        }
    }
}

/*
 * A canvas that shows a cluster either as one dashed, translucent circle or, once opened, as its
 * document nodes. BindData replaces the child document nodes, refreshes the circle size, label and
 * tooltip, then calls Draw, which sets visibility according to Collapsed. Clicking the circle sets
 * Collapsed to false, which redraws through the property setter, and then raises
 * ClusterNodeSelected with the cluster id. Nothing in this class collapses the node again after a
 * click; that is left to callers through the Collapsed property.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

using System.Collections.Generic;

using Divelements.SandRibbon;

namespace Dashboard {
    public class ClusterNode : Canvas {
        /// <summary>
        /// An alpha of 125 out of 255 makes the fill roughly half transparent.
        /// </summary>
        private System.Windows.Media.Color bgColor = System.Windows.Media.Color.FromArgb(125, 234, 234, 234);
        private System.Windows.Media.Color borderColor = System.Windows.Media.Color.FromArgb(240, 120, 120, 120);
        public event OnClusterNodeSelected ClusterNodeSelected;

        private System.Windows.Shapes.Ellipse collapsedCircle;
        private System.Windows.Controls.TextBlock clusterLabel;
        private TextBlock tooltipControl;

        private int _ClusterID;
        /// <summary>
        /// The field starts false, so the constructor's Collapsed = true counts as a change and
        /// calls Draw. That call returns early because the circle has not been created yet.
        /// </summary>
        private bool _Collapsed;
        private double _Diameter;
        private string _Keywords;
        /// <summary>
        /// Tracked so that BindData can remove exactly these nodes from Children before adding new
        /// ones.
        /// </summary>
        private List<DocumentNode> docNodes;
        private Dictionary<int, Dictionary<int, double>> _DocDocDistances;

        public int ClusterID {
            set { _ClusterID = value; }
            get { return _ClusterID; }
        }

        /// <summary>
        /// Redraws only on an actual change, so setting the same value again does nothing.
        /// </summary>
        public bool Collapsed {
            set {
                if (_Collapsed != value) {
                    _Collapsed = value;
                    Draw();
                }
            }
            get { return _Collapsed; }
        }

        /// <summary>
        /// Setting Diameter alone does not resize the circle; only the constructor and BindData
        /// apply it to the ellipse.
        /// </summary>
        public double Diameter {
            set { _Diameter = value; }
            get { return _Diameter; }
        }

        public string Keywords {
            set { _Keywords = value; }
            get { return _Keywords; }
        }

        public Dictionary<int, Dictionary<int, double>> DocDocDistances {
            set { _DocDocDistances = value; }
            get { return _DocDocDistances; }
        }


        public ClusterNode() {
            ClusterID = 0;
            Collapsed = true;
            Diameter = 10.0;
            Keywords = string.Empty;
            DocDocDistances = new Dictionary<int, Dictionary<int, double>>();
            docNodes = new List<DocumentNode>();

            collapsedCircle = new System.Windows.Shapes.Ellipse();
            collapsedCircle.SetValue(WidthProperty, Diameter);
            collapsedCircle.SetValue(HeightProperty, Diameter);

            collapsedCircle.Fill = new SolidColorBrush(bgColor);
            collapsedCircle.Stroke = new SolidColorBrush(borderColor);
            // A single dash value sets both the dash and the gap to 3 stroke widths.
            collapsedCircle.StrokeDashArray = new DoubleCollection();
            collapsedCircle.StrokeDashArray.Add(3.0);

            string lblText = "cluster " + ClusterID;
            clusterLabel = new TextBlock();
            clusterLabel.Text = lblText;

            // Until BindData runs, the tooltip reads cluster 0, 0 docs, diameter 10.
            string toolTipText = string.Format("Cluster #{0}, docs: {1}, diameter: {2}", this.ClusterID, this.docNodes.Count, this.Diameter);
            tooltipControl = new TextBlock();
            tooltipControl.Text = toolTipText;
            ToolTipService.SetToolTip(collapsedCircle, tooltipControl);

            // Only the circle is clickable, and it is visible only while collapsed, so the handler
            // fires only from the collapsed state.
            collapsedCircle.MouseLeftButtonDown += new MouseButtonEventHandler(collapsedCircle_MouseLeftButtonDown);

            Children.Add(collapsedCircle);
            Children.Add(clusterLabel);
        }

        private void collapsedCircle_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            // Expands before notifying, so listeners already see the open state.
            Collapsed = false;

            if (ClusterNodeSelected != null) {
                ClusterNodeSelected(this.ClusterID);
            }
        }

        /// <summary>
        /// Every id in includedDocIDs must be a key in docTitles, or the indexer throws
        /// KeyNotFoundException; a repeated id produces a repeated node.
        /// </summary>
        public void BindData(int clusterID, double diameter, string keywords, List<int> includedDocIDs, Dictionary<int, string> docTitles, Dictionary<int, Dictionary<int, double>> docDocDistances) {
            this.ClusterID = clusterID;
            this.Diameter = diameter;
            this.Keywords = keywords;
            this.DocDocDistances = docDocDistances;

            // The old nodes are removed from the canvas before the list is replaced, so no
            // orphaned nodes stay on screen.
            foreach (DocumentNode node in docNodes) {
                Children.Remove(node);
            }
            docNodes = new List<DocumentNode>();
            foreach (int docID in includedDocIDs) {
                DocumentNode node = new DocumentNode();
                node.BindData(docID, docTitles[docID]);
                docNodes.Add(node);
                Children.Add(node);
            }

            collapsedCircle.SetValue(WidthProperty, Diameter);
            collapsedCircle.SetValue(HeightProperty, Diameter);
            clusterLabel.Text = "cluster " + ClusterID;
            tooltipControl.Text = string.Format("Cluster #{0}, docs: {1}, diameter: {2}", this.ClusterID, this.docNodes.Count, this.Diameter);

            // Applies the current Collapsed state to the new nodes; in a collapsed node they start
            // hidden.
            Draw();
        }

        /// <summary>
        /// Shows either the circle or the document nodes, never both; the cluster label stays
        /// visible in both states.
        /// </summary>
        private void Draw() {
            // Guards the call from the Collapsed setter in the constructor, which runs before
            // these objects exist.
            if (collapsedCircle == null || docNodes == null) {
                return;
            }

            if (this.Collapsed) {
                collapsedCircle.Visibility = Visibility.Visible;
                foreach (DocumentNode node in docNodes) {
                    node.Visibility = Visibility.Collapsed;
                }
            } else {
                collapsedCircle.Visibility = Visibility.Collapsed;
                foreach (DocumentNode node in docNodes) {
                    node.Visibility = Visibility.Visible;
                }
            }
        }

    }
}

/*
 * Holds one clustering result and draws it as a pair of dendrograms, one over documents and one
 * over terms, with an optional heatmap. LoadClusterData stores the result in _ClusterOutput, and
 * every checkbox click redraws from that stored value. Each redraw rebuilds everything from
 * scratch rather than patching the current view. DisplayClusteringOutput builds a binary tree from
 * each distance table and labels the leaves from document titles and term names. It then numbers
 * one cell per document-term pair and passes the trees, cells and checkbox states to the
 * dendrogram control's BindData. The two Index…PairsByDistance helpers group id pairs by their
 * exact distance value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

using System.Collections.Generic;

using Dashboard.ClusteringSvc;


using UI.Dendrogram;
using UI.NetworkDiagram;

namespace Dashboard {
    public partial class ClusterDendrogram : UserControl {
        /// <summary>
        /// Null until LoadClusterData runs; DisplayClusteringOutput returns early on null, so
        /// checkbox clicks before any load draw nothing.
        /// </summary>
        private DocumentClusteringOutput _ClusterOutput;

        public ClusterDendrogram() {
            InitializeComponent();

            this.SizeChanged += new SizeChangedEventHandler(ClusterDendrogram_SizeChanged);
        }

        private void ClusterDendrogram_SizeChanged(object sender, SizeChangedEventArgs e) {
        }

        /// <summary>
        /// Visits each unordered pair of ids once (j starts at i + 1) and files its "low:high" key
        /// under the pair's distance. Keys are exact doubles, so only bit-identical distances share
        /// a list. With n ids it yields n(n-1)/2 keys; for example, 4 ids give 6.
        /// </summary>
        private Dictionary<double, List<string>> IndexDocPairsByDistance(Dictionary<int, Dictionary<int, double>> docDocDistances) {
            Dictionary<double, List<string>> results = new Dictionary<double, List<string>>();

            List<int> docIDs = new List<int>();
            docIDs.AddRange(docDocDistances.Keys);

            for (int i = 0; i < docIDs.Count; i++) {
                int docI = docIDs[i];

                for (int j = i + 1; j < docIDs.Count; j++) {
                    int docJ = docIDs[j];
                    
                    string key = string.Format("{0}:{1}", docI, docJ);
                    // Normalises the key so it does not depend on dictionary enumeration order;
                    // for example, ids 7 then 3 become "3:7".
                    if (docJ < docI) {
                        key = string.Format("{0}:{1}", docJ, docI);
                    }

                    // Only the [docI][docJ] direction is read, so that entry must exist for every
                    // ordered pair in enumeration order, or the indexer throws
                    // KeyNotFoundException.
                    double dist = docDocDistances[docI][docJ];
                    if (results.ContainsKey(dist)) {
                        List<string> docs = results[dist];
                        docs.Add(key);
                        results[dist] = docs;

                    } else {
                        List<string> docs = new List<string>();
                        docs.Add(key);
                        results.Add(dist, docs);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Same pairing, key normalisation and grouping as IndexDocPairsByDistance, applied to term
        /// ids and read only in the termTermDistances[termI][termJ] direction.
        /// </summary>
        private Dictionary<double, List<string>> IndexTermPairsByDistance(Dictionary<int, Dictionary<int, double>> termTermDistances) {
            Dictionary<double, List<string>> results = new Dictionary<double, List<string>>();

            List<int> termIDs = new List<int>();
            termIDs.AddRange(termTermDistances.Keys);

            for (int i = 0; i < termIDs.Count; i++) {
                int termI = termIDs[i];

                for (int j = i + 1; j < termIDs.Count; j++) {
                    int termJ = termIDs[j];

                    string key = string.Format("{0}:{1}", termI, termJ);
                    if (termJ < termI) {
                        key = string.Format("{0}:{1}", termJ, termI);
                    }
                    double dist = termTermDistances[termI][termJ];
                    if (results.ContainsKey(dist)) {
                        List<string> terms = results[dist];
                        terms.Add(key);
                        results[dist] = terms;

                    } else {
                        List<string> terms = new List<string>();
                        terms.Add(key);
                        results.Add(dist, terms);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Each of the three checkboxes triggers a full rebuild from the stored output. The
        /// term-tree and heatmap check states are read at the end of that rebuild.
        /// </summary>
        private void ckShowDocTree_Click(object sender, RoutedEventArgs e) {
            DisplayClusteringOutput(_ClusterOutput);
        }

        private void ckShowTermTree_Click(object sender, RoutedEventArgs e) {
            DisplayClusteringOutput(_ClusterOutput);
        }

        private void ckShowHeatmap_Click(object sender, RoutedEventArgs e) {
            DisplayClusteringOutput(_ClusterOutput);
        }

        /// <summary>
        /// The stored value is what later checkbox clicks redraw; a null output is stored and draws
        /// nothing.
        /// </summary>
        public void LoadClusterData(DocumentClusteringOutput output) {
            _ClusterOutput = output;
            DisplayClusteringOutput(_ClusterOutput);
        }

        private void DisplayClusteringOutput(DocumentClusteringOutput output) {
            if (output == null) {
                return;
            }

            BinaryHierarchicalData docTree = BinaryHierarchicalDataUtil.BuildBinaryHierarchy(output.DocDocDistances);

            List<LeafData> docLeaves = BinaryHierarchicalDataUtil.GetLeavesForBranch(docTree);
            for (int i = 0; i < docLeaves.Count; i++) {
                // A leaf whose id has no title keeps whatever label the tree builder gave it.
                if (output.DocTitles.ContainsKey(docLeaves[i].ID)) {
                    docLeaves[i].Label = output.DocTitles[docLeaves[i].ID];
                }
            }

            BinaryHierarchicalData termTree = BinaryHierarchicalDataUtil.BuildBinaryHierarchy(output.TermTermDistances);
            List<LeafData> termLeaves = BinaryHierarchicalDataUtil.GetLeavesForBranch(termTree);
            for (int i = 0; i < termLeaves.Count; i++) {
                if (output.AllTerms.ContainsKey(termLeaves[i].ID)) {
                    termLeaves[i].Label = output.AllTerms[termLeaves[i].ID];
                }
            }               
            
            // heatmap maps each document leaf to its row, which maps each term leaf to a cell id;
            // the three int-keyed tables hold each cell's tooltip, cell tip and value by that id.
            Dictionary<LeafData, Dictionary<LeafData, int>> heatmap = new Dictionary<LeafData, Dictionary<LeafData, int>>();
            Dictionary<int, string> toolTips = new Dictionary<int, string>();
            Dictionary<int, string> cellTips = new Dictionary<int, string>();
            Dictionary<int, double> cellData = new Dictionary<int, double>();

            // Ids are incremented before use, so they start at 1 and run row by row. With 2
            // documents and 3 terms, the first row gets cells 1–3 and the second 4–6. Every id is
            // distinct, so the Add calls below never see a duplicate key.
            int id = 0;
            foreach (LeafData docLeaf in docLeaves) {
                // Each document leaf needs a non-null Parent, since its LeftLeaf is read next.
                BinaryHierarchicalData docParent = docLeaf.Parent;
                bool docIsLeftLeaf = (docParent.LeftLeaf != null && docParent.LeftLeaf.ID == docLeaf.ID);

                Dictionary<LeafData, int> termCellIDs = new Dictionary<LeafData, int>();

                foreach (LeafData termLeaf in termLeaves) {
                    BinaryHierarchicalData termParent = termLeaf.Parent;
                    bool termIsLeftLeaf = (termParent.LeftLeaf != null && termParent.LeftLeaf.ID == termLeaf.ID);

                    id++;
                    termCellIDs.Add(termLeaf, id);

                    // The tooltip for a cell is its term's label, so every cell in a column shows
                    // the same text.
                    toolTips.Add(id, termLeaf.Label);
                    // A cell's value is its term's weight, so it is the same in every document
                    // row; terms missing from TermWeights get 0.
                    double weight = 0;
                    if (output.TermWeights.ContainsKey(termLeaf.ID)) { 
                        weight = output.TermWeights[termLeaf.ID];
                    }

                    // The cell tip carries only the cell id; for example, cell 5 ends in "5".
                    cellTips.Add(id, "tool tip ... " + id);
                    cellData.Add(id, weight);
                }
                heatmap.Add(docLeaf, termCellIDs);
            }

            // IsChecked.Value throws InvalidOperationException if a checkbox is in the
            // indeterminate (null) state.
            dendrogram.BindData(ckShowTermTree.IsChecked.Value, ckShowHeatmap.IsChecked.Value, docTree, termTree, heatmap, toolTips, cellTips, cellData);        
        }

    }

}

/*
 * A small canvas that shows one document as a red gradient ball with a "Doc N" label and its title
 * as a tooltip. Clicking the ball raises DocNodeSelected with the document id. BindData sets the
 * id and title and rewrites the label and tooltip; until then they read "Doc 0" and empty.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;


namespace Dashboard {
    public class DocumentNode : Canvas {
        /// <summary>
        /// A radial gradient runs from its first colour at the centre to its second at the rim, so
        /// the ball is darker red in the middle and brighter at the edge.
        /// </summary>
        private System.Windows.Media.Color borderColor = System.Windows.Media.Color.FromArgb(255, 250, 00, 00);
        private System.Windows.Media.Color centerColor = System.Windows.Media.Color.FromArgb(255, 155, 00, 00);
        public event OnDocNodeSelected DocNodeSelected;

        private System.Windows.Shapes.Ellipse docBall;
        private System.Windows.Controls.TextBlock docLabel;
        private TextBlock toolTipControl;

        private int _DocID;
        private string _DocTitle;

        /// <summary>
        /// Setting DocID or DocTitle directly does not update the label or tooltip; only BindData
        /// refreshes them.
        /// </summary>
        public int DocID {
            set { _DocID = value; }
            get { return _DocID; }
        }

        public string DocTitle {
            set { _DocTitle = value; }
            get { return _DocTitle; }
        }


        public DocumentNode() {
            DocID = 0;
            DocTitle = string.Empty;

            RadialGradientBrush rGradientBrush = new RadialGradientBrush(centerColor, borderColor);

            docBall = new System.Windows.Shapes.Ellipse();
            // The ball has a fixed size of 10 by 10 and does not depend on any data.
            docBall.SetValue(WidthProperty, 10.0);
            docBall.SetValue(HeightProperty, 10.0);

            docBall.Fill = rGradientBrush;
            docBall.Stroke = new SolidColorBrush(borderColor);

            docLabel = new TextBlock();
            docLabel.Text = "Doc " + DocID;

            toolTipControl = new TextBlock();
            toolTipControl.Text = DocTitle;
            ToolTipService.SetToolTip(docBall, toolTipControl);

            docBall.MouseLeftButtonDown += new MouseButtonEventHandler(docBall_MouseLeftButtonDown);

            Children.Add(docBall);
            Children.Add(docLabel);
        }

        /// <summary>
        /// Raises the current DocID, which is 0 before BindData has run.
        /// </summary>
        void docBall_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            if (DocNodeSelected != null) {
                DocNodeSelected(this.DocID);
            }
        }

        public void BindData(int docID, string docTitle) {
            DocID = docID;
            DocTitle = docTitle;
            docLabel.Text = "Doc " + DocID;
            toolTipControl.Text = DocTitle;
        }

    }
}

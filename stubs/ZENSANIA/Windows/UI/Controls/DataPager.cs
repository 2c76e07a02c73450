// Stands in for the platform's pager control: pages over RecordCount rows, PageSize per page,
// with first/previous/next/last buttons; each page change raises PageChanged.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZENSANIA.Windows.UI.Controls
{
    public class DataPager : UserControl
    {
        private Button btnFirst;
        private Button btnPrevious;
        private Button btnNext;
        private Button btnLast;
        private Label lblInfo;
        private int currentPage = 1;
        private int recordCount;
        private int pageSize = 20;

        public DataPager()
        {
            InitializeComponent();
            UpdateView();
        }

        public event EventHandler PageChanged;

        /// <summary>The page shown, 1 and up; setting it goes to that page.</summary>
        [DefaultValue(1)]
        public int CurrentPage
        {
            get { return currentPage; }
            set { GoTo(value); }
        }

        /// <summary>Number of rows paged over; setting it shows page 1.</summary>
        [DefaultValue(0)]
        public int RecordCount
        {
            get { return recordCount; }
            set
            {
                recordCount = Math.Max(0, value);
                GoTo(1);
            }
        }

        [DefaultValue(20)]
        public int PageSize
        {
            get { return pageSize; }
            set
            {
                pageSize = Math.Max(1, value);
                GoTo(1);
            }
        }

        public int PageCount
        {
            get { return Math.Max(1, (recordCount + pageSize - 1) / pageSize); }
        }

        /// <summary>Rows before the current page.</summary>
        public int Skip
        {
            get { return (currentPage - 1) * pageSize; }
        }

        /// <summary>Rows on a page.</summary>
        public int Take
        {
            get { return pageSize; }
        }

        private void GoTo(int page)
        {
            currentPage = Math.Min(Math.Max(1, page), PageCount);
            UpdateView();
            EventHandler handler = PageChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void UpdateView()
        {
            lblInfo.Text = string.Format("第 {0}/{1} 页，共 {2} 条记录", currentPage, PageCount, recordCount);
            btnFirst.Enabled = btnPrevious.Enabled = currentPage > 1;
            btnNext.Enabled = btnLast.Enabled = currentPage < PageCount;
        }

        private void btnFirst_Click(object sender, EventArgs e)
        {
            GoTo(1);
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            GoTo(currentPage - 1);
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            GoTo(currentPage + 1);
        }

        private void btnLast_Click(object sender, EventArgs e)
        {
            GoTo(PageCount);
        }

        private void InitializeComponent()
        {
            this.lblInfo = new Label();
            this.btnFirst = new Button();
            this.btnPrevious = new Button();
            this.btnNext = new Button();
            this.btnLast = new Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Dock = DockStyle.Fill;
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // btnFirst
            // 
            this.btnFirst.Dock = DockStyle.Right;
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new Size(60, 25);
            this.btnFirst.TabIndex = 0;
            this.btnFirst.Text = "首页";
            this.btnFirst.Click += new EventHandler(this.btnFirst_Click);
            // 
            // btnPrevious
            // 
            this.btnPrevious.Dock = DockStyle.Right;
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new Size(60, 25);
            this.btnPrevious.TabIndex = 1;
            this.btnPrevious.Text = "上一页";
            this.btnPrevious.Click += new EventHandler(this.btnPrevious_Click);
            // 
            // btnNext
            // 
            this.btnNext.Dock = DockStyle.Right;
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(60, 25);
            this.btnNext.TabIndex = 2;
            this.btnNext.Text = "下一页";
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // btnLast
            // 
            this.btnLast.Dock = DockStyle.Right;
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new Size(60, 25);
            this.btnLast.TabIndex = 3;
            this.btnLast.Text = "末页";
            this.btnLast.Click += new EventHandler(this.btnLast_Click);
            // 
            // DataPager
            // 
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnFirst);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnLast);
            this.Name = "DataPager";
            this.Size = new Size(600, 25);
            this.ResumeLayout(false);
        }
    }
}

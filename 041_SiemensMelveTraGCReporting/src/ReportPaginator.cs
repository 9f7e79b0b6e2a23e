/*
 * Lays out a flow document for printing with a header and footer on every page. The constructor
 * shrinks the flow document's page by both margins and by the header and footer heights, then
 * computes the page count. GetPage has three steps. It first writes the 1-based page number and
 * total into the header's HeaderInfo. It then takes the inner page and shifts it below the header.
 * Finally it stacks header, body and footer in one visual of full page size.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Siemens.MelveTra.GC.Reporting
{
    /// <summary>
    /// utility like ProxyPaginator that supports header and footer
    /// </summary>
    public class ReportPaginator : DocumentPaginator
    {
        FlowDocument flowdoc;
        Header header;
        Header footer;
        Size pageSize;
        Size marginSize;
        DocumentPaginator paginator;

        public ReportPaginator(FlowDocument flowdoc, Header header, Header footer, Size pageSize, Size marginSize)
        {
            this.flowdoc = flowdoc;
            this.header = header;
            this.footer = footer;
            this.pageSize = pageSize;
            this.marginSize = marginSize;

            // A maximal column width forces a single column across the page.
            flowdoc.ColumnWidth = double.MaxValue;

            // Example with A4 794 by 1123, margins 48, header 40, footer 30: page width 794 - 96 =
            // 698, page height 1123 - 96 - 40 - 30 = 957.
            flowdoc.PageWidth = pageSize.Width - marginSize.Width * 2;
            flowdoc.PageHeight = pageSize.Height - marginSize.Height * 2
                -header.Height -footer.Height;
            paginator = ((IDocumentPaginatorSource)flowdoc).DocumentPaginator;

            // Computing the count up front makes PageCount available when GetPage writes the total
            // into the header.
            paginator.ComputePageCount();
        }

        public Rect Move(Rect r)
        {
            return new Rect();
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            DocumentPage p = paginator.GetPage(pageNumber);

            // HeaderInfo must be set before paging; pageNumber 0 appears as page 1.
            header.HeaderInfo.page = pageNumber + 1;
            header.HeaderInfo.pages = PageCount;

            FrameworkElement visual = header.Visual();
            // The header starts at the top-left margin and spans the page width minus both side
            // margins.
            visual.Arrange(new Rect(marginSize.Width, marginSize.Height, pageSize.Width - 2 * marginSize.Width, header.Height));

            ContainerVisual wh = new ContainerVisual();
            wh.Children.Add(visual);

            FrameworkElement footerVisual = footer.Visual();
            // The footer's bottom edge meets the page's bottom edge: with page height 1123 and
            // footer height 30 it starts at y = 1093.
            footerVisual.Arrange(new Rect(marginSize.Width, pageSize.Height - footer.Height,
                pageSize.Width - 2 * marginSize.Width, footer.Height));

            ContainerVisual cv = new ContainerVisual();
            cv.Children.Add(p.Visual);

            TransformGroup tg = new TransformGroup();
            // Example: with margin 48 and a header 40 high, the body is drawn at x = 48, y = 88.
            tg.Children.Add(new TranslateTransform(marginSize.Width, marginSize.Height + visual.ActualHeight));
            cv.Transform = tg;

            // Children render in order, so header, body and footer are drawn in that sequence.
            ContainerVisual cv3 = new ContainerVisual() { Children = { wh, cv, footerVisual } };

            // The returned page uses the full page size, not the smaller flow-document page.
            return new DocumentPage(
                cv3,
                pageSize,
                Move(p.BleedBox),
                Move(p.ContentBox));
        }

        /// <summary>
        /// Page count and its validity come straight from the wrapped flow-document paginator.
        /// </summary>
        public override bool IsPageCountValid
        {
            get { return paginator.IsPageCountValid; }
        }

        public override int PageCount
        {
            get { return paginator.PageCount; }
        }

        public override Size PageSize
        {
            get
            {
                return paginator.PageSize;
            }
            set
            {
            }
        }

        public override IDocumentPaginatorSource Source
        {
            get { return null; }
        }
    }
}

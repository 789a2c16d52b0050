using TelriNia.Framework.Provider;

namespace TelriNia.Framework.Component
{
    /// <summary>
    /// One page of a table query: table, where and order-by bodies, their positional OLE DB
    /// parameters, and the filters that paging links repeat.
    /// </summary>
    public class PagingComponent
    {
        private readonly OleParameterList oleParams = new OleParameterList();
        private readonly UrlParamCollection urlParams = new UrlParamCollection();
        private readonly PageComponent pageComponent = new PageComponent();

        public PagingComponent()
        {
            PageIndex = 1;
            PageSize = 10;
        }

        public int PageIndex { get; set; }

        public int PageSize { get; set; }

        public string Table { get; set; }

        public string Condition { get; set; }

        public string OrderBy { get; set; }

        public OleParameterList OleParams
        {
            get { return oleParams; }
        }

        public UrlParamCollection UrlParams
        {
            get { return urlParams; }
        }

        /// <summary>
        /// Filled by the data provider with the total number of matching rows.
        /// </summary>
        public PageComponent PageComponent
        {
            get { return pageComponent; }
        }

        public int PageCount
        {
            get { return PageSize > 0 ? (pageComponent.Records + PageSize - 1) / PageSize : 0; }
        }
    }
}

/*
 * Requests one page of the sent-order listing as HTML, filtered by creation date range and
 * logistics company, and MODResponseOrder parses the page. Method returns 0 and the body stays
 * empty. All filters go in the query string, and the filters this class does not set are sent as
 * empty strings.
 */
using System;
using System.Collections.Generic;
namespace MODIFY1688.HttpAPIServer
{
    public class MODRequestOrder : MODRequest<MODResponseOrder>
    {
        public override string Uri { get; set; } = "https://x56.1688.com/order/sent_order_view.htm?";

        /// <summary>
        /// One-based page number sent as the page query value. It defaults to the first page.
        /// </summary>
        public int sPage { get; set; } = 1;

        public string gmtCreateStart { get; set; }

        public string gmtCreateEnd { get; set; }

        public string logisticsCompany { get; set; }


        public override int Method()
        {
            return 0;
        }

        public override void SetupBody(IDictionary<string, string> body)
        {
            
        }

        public override void SetupHeader(IDictionary<string, string> header)
        {
            header.Add("Accept", "text/html,application/xhtml+xml,application/xml;q=0.9,image/webp,image/apng,*/*;q=0.8");
            header.Add("Referer", "https://x56.1688.com/order/to_send_order_view.htm?tracelog=work_app_purchasemanagement_deliveryManage");
            header.Add("Upgrade-Insecure-Requests", "1");
            base.SetupHeader(header);
        }

        public override void SetupQuery(IDictionary<string, string> query)
        {
            // Every key is added even when its value is empty, so the query always holds the same
            // nine parameters. Null date or company values are passed through unchanged.
            query.Add("page", sPage.ToString());
            query.Add("contactName", string.Empty);
            query.Add("buyerMemberId", string.Empty);
            query.Add("tradeId", string.Empty);
            query.Add("sendType", string.Empty);
            query.Add("logisticsCompany", logisticsCompany);
            query.Add("logisticsStatus", string.Empty);
            query.Add("gmtCreateStart", gmtCreateStart);
            query.Add("gmtCreateEnd", gmtCreateEnd);
        }
    }
}

/*
 * Builds a form-encoded POST that updates the carrier code and tracking number of one logistics
 * order, and MODResponseMainNoAndCorp reads the reply. Method returns 1, the body carries four
 * fields, and the headers mark the call as an AJAX request before the base headers are added. No
 * query values are added.
 */
using System;
using System.Collections.Generic;
namespace MODIFY1688.HttpAPIServer
{
    public class MODRequestMainNoAndCorp : MODRequest<MODResponseMainNoAndCorp>
    {
        public override string Uri { get; set; } = "https://x56.1688.com/order/ajax/ajaxModifyMailNoAndCorp.do";

        public string corpCode { get; set; }

        public string mailNo { get; set; }

        public string logisticsId { get; set; }

        public string c_csrf { get; set; }

        public override int Method()
        {
            // Returns 1 here, while the order list request, which sends only a query, returns 0.
            return 1;
        }

        public override void SetupBody(IDictionary<string, string> body)
        {
            body.Add("corpCode", corpCode);
            body.Add("mailNo", mailNo);
            body.Add("logisticsId", logisticsId);
            // The c_csrf value is sent under the form key p_csrf.
            body.Add("p_csrf", c_csrf);
        }

        public override void SetupHeader(IDictionary<string, string> header)
        {
            header.Add("Accept", "application/json, text/javascript, */*; q=0.01");
            header.Add("X-Requested-With", "XMLHttpRequest");
            header.Add("Referer", "https://x56.1688.com/order/sent_order_view.htm?page=1&contactName=&buyerMemberId=&tradeId=&sendType=&logisticsCompany=OTHER&logisticsStatus=&gmtCreateStart=2021-06-26&gmtCreateEnd=");
            header.Add("Content-Type", "application/x-www-form-urlencoded; charset=UTF-8");
            // Base headers are added after these. Adding a key that is already in the dictionary
            // throws, so the base must not use any of these header names.
            base.SetupHeader(header);
        }

        public override void SetupQuery(IDictionary<string, string> query)
        {
            
        }
    }
}

/*
 * Scrapes the sent-order listing HTML into OrderItems, one item per li under the list inside the
 * element with id bd. Each item takes its shipping time, carrier name, logistics id, tracking
 * number and order name from fixed relative XPath positions. A field stays null when its node is
 * missing.
 */
using HtmlAgilityPack;
using MODIFY1688.Models;
using System;
using System.Collections.Generic;
namespace MODIFY1688.HttpAPIServer
{
    public class MODResponseOrder : MODResponse
    {

        public class OrderItem
        {
            public string m_OrderName { get; set; }
            public string m_WuliuDate { get; set; }
            public string m_CorpName { get; set; }
            public string m_LogisticsId { get; set; }
            public string m_MailNo { get; set; }
        }

        public List<OrderItem> OrderItems { get; set; }

        public override void SetupResponse()
        {
            HtmlDocument doc = new HtmlDocument();
            doc.LoadHtml(Buff);
            var rootNode = doc.DocumentNode;
            if (rootNode == null)
                return;
            var bodyNode = rootNode.SelectSingleNode("//*[@id=\"bd\"]/ul");
            var orderNodes = bodyNode?.SelectNodes("li");
            // When the list or its items are absent, the method returns early and OrderItems keeps
            // its previous value, which is null if it was never set.
            if (orderNodes == null)
                return;
            OrderItems = new List<OrderItem>();
            foreach (var iter in orderNodes)
            {
                // The spans are read by position, so a change in span order would swap the fields
                // without any error.
                var wuliu = iter.SelectSingleNode("div[1]/div/div/span[1]");
                var corpname = iter.SelectSingleNode("div[1]/div/div/span[3]");
                var mailNo = iter.SelectSingleNode("div[1]/div/div/span[4]");
                var logisticsId = iter.SelectSingleNode("div[1]/div/div/span[2]/strong");
                var ordername = iter.SelectSingleNode("div[2]/table/tbody/tr/td[1]/table/tbody/tr/td[1]/div/a/text()");
                var item = new OrderItem();
                if(wuliu!=null)
                    item.m_WuliuDate = wuliu.InnerText.Replace("发货时间：", "");
                if(corpname!=null)
                    item.m_CorpName = corpname.InnerText;
                if(mailNo!=null)
                    item.m_MailNo = mailNo.Attributes["data-copytitle"]?.Value;
                if(logisticsId!=null)
                    item.m_LogisticsId = logisticsId.InnerText;
                if(ordername!=null)
                    item.m_OrderName = ordername.InnerText.Trim();
                OrderItems.Add(item);

            }
        }
    }
}

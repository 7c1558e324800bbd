// Stand-in for x56.1688.com, which needs a seller's login and can't be reached from here.
// It keeps a few sent orders in memory and answers the two calls that MODIFY1688 makes:
// the sent-order page (GET /order/sent_order_view.htm) and the ajax call that changes an
// order's logistics company and mail number (POST /order/ajax/ajaxModifyMailNoAndCorp.do).
// Usage: X56Stub [port]  (8688 when none); it listens on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace X56Stub
{
    public class Program
    {
        private class Order
        {
            public string LogisticsId, MailNo, CorpCode, ShipDate, Name;
        }

        private static readonly List<Order> sOrders = new List<Order>
        {
            new Order { LogisticsId = "1001", MailNo = "YT0001", CorpCode = "OTHER", ShipDate = "2021-06-27", Name = "纯棉T恤" },
            new Order { LogisticsId = "1002", MailNo = "YT0002", CorpCode = "OTHER", ShipDate = "2021-06-28", Name = "帆布包" },
            new Order { LogisticsId = "1003", MailNo = "SF0003", CorpCode = "SF", ShipDate = "2021-06-28", Name = "保温杯" },
            new Order { LogisticsId = "1004", MailNo = "YT0004", CorpCode = "OTHER", ShipDate = "2021-06-30", Name = "雨伞" },
            new Order { LogisticsId = "1005", MailNo = "ZT0005", CorpCode = "OTHER", ShipDate = "2021-07-02", Name = "拖鞋" },
        };

        public static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : "8688";
            Start(port);
            Console.WriteLine("x56.1688.com stand-in on http://127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }

        public static void Start(string port)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    var context = listener.GetContext();
                    string answer, contentType;
                    if (context.Request.HttpMethod == "POST" && context.Request.Url.AbsolutePath == "/order/ajax/ajaxModifyMailNoAndCorp.do")
                    {
                        contentType = "application/json; charset=utf-8";
                        answer = Modify(context.Request);
                    }
                    else if (context.Request.Url.AbsolutePath == "/order/sent_order_view.htm")
                    {
                        contentType = "text/html; charset=utf-8";
                        answer = SentOrders(context.Request);
                    }
                    else
                    {
                        context.Response.StatusCode = 404;
                        contentType = "text/plain; charset=utf-8";
                        answer = "not found";
                    }
                    byte[] data = Encoding.UTF8.GetBytes(answer);
                    context.Response.ContentType = contentType;
                    context.Response.OutputStream.Write(data, 0, data.Length);
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();
        }

        private static string SentOrders(HttpListenerRequest request)
        {
            var html = new StringBuilder("<html><body><div id=\"bd\">");
            if (string.IsNullOrEmpty(request.Headers["Cookie"]))
                return html.Append("<form>请登录</form></div></body></html>").ToString();
            var query = request.QueryString;
            string company = query["logisticsCompany"], start = query["gmtCreateStart"], end = query["gmtCreateEnd"];
            int page;
            int.TryParse(query["page"], out page);
            var orders = sOrders.Where(o => (string.IsNullOrEmpty(company) || o.CorpCode == company)
                && (string.IsNullOrEmpty(start) || string.CompareOrdinal(o.ShipDate, start) >= 0)
                && (string.IsNullOrEmpty(end) || string.CompareOrdinal(o.ShipDate, end) <= 0));
            html.Append("<ul>");
            foreach (var o in orders.Skip((Math.Max(page, 1) - 1) * 2).Take(2))
            {
                html.Append("<li><div><div><div>")
                    .Append("<span>发货时间：").Append(o.ShipDate).Append("</span>")
                    .Append("<span>物流编号：<strong>").Append(o.LogisticsId).Append("</strong></span>")
                    .Append("<span>").Append(o.CorpCode).Append("</span>")
                    .Append("<span data-copytitle=\"").Append(o.MailNo).Append("\">").Append(o.MailNo).Append("</span>")
                    .Append("</div></div></div>")
                    .Append("<div><table><tbody><tr><td><table><tbody><tr><td><div><a>").Append(o.Name)
                    .Append("</a></div></td></tr></tbody></table></td></tr></tbody></table></div></li>");
            }
            return html.Append("</ul></div></body></html>").ToString();
        }

        private static string Modify(HttpListenerRequest request)
        {
            string body;
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            var form = HttpUtility.ParseQueryString(body);
            var order = sOrders.FirstOrDefault(o => o.LogisticsId == form["logisticsId"]);
            if (string.IsNullOrEmpty(form["p_csrf"]) || order == null)
                return "{\"success\":false}";
            order.CorpCode = form["corpCode"];
            order.MailNo = form["mailNo"];
            return "{\"success\":true}";
        }
    }
}

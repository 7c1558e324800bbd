using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using MODIFY1688.HttpAPIServer;
using Xunit;

namespace MODIFY1688.Tests
{
    /// <summary>
    /// Starts the x56.1688.com stand-in on a free port and points MODIFY1688_HOST at it.
    /// </summary>
    public class StubFixture
    {
        public StubFixture()
        {
            // Port 0 has the OS pick a free port, and the listener is stopped at once so the stub
            // can bind that port itself.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            X56Stub.Program.Start(port.ToString());
            // This is set after the stub starts, so requests made by the tests go to the local
            // port.
            Environment.SetEnvironmentVariable("MODIFY1688_HOST", "http://127.0.0.1:" + port);
        }
    }

    /// <summary>
    /// The class fixture starts one stub that all tests here share, so changes made by one test
    /// stay visible to the others.
    /// </summary>
    public class RequestTests : IClassFixture<StubFixture>
    {
        private static MODResponseOrder List(string company, string start, string end, int page = 1, string cookie = "login=seller")
        {
            var request = new MODRequestOrder { Cookie = cookie, sPage = page, logisticsCompany = company, gmtCreateStart = start, gmtCreateEnd = end };
            return request.Execute();
        }

        #region Listing
        [Fact]
        public void ListingReadsEveryFieldOfThePage()
        {
            var orders = List("OTHER", "2021-06-26", "2021-06-30").OrderItems;

            Assert.Equal(new[] { "1001", "1002" }, orders.Select(o => o.m_LogisticsId));
            Assert.Equal("纯棉T恤", orders[0].m_OrderName);
            Assert.Equal("2021-06-27", orders[0].m_WuliuDate);
            Assert.Equal("OTHER", orders[0].m_CorpName);
            Assert.Equal("YT0001", orders[0].m_MailNo);
            Assert.Equal("帆布包", orders[1].m_OrderName);
        }

        [Fact]
        public void ListingFollowsPageCompanyAndDates()
        {
            Assert.Equal(new[] { "1004" }, List("OTHER", "2021-06-26", "2021-06-30", 2).OrderItems.Select(o => o.m_LogisticsId));
            // The end date must stay at 2021-06-30: order 1005 becomes SF once modified, and this
            // range keeps it out.
            Assert.Equal(new[] { "1003" }, List("SF", "", "2021-06-30").OrderItems.Select(o => o.m_LogisticsId));
        }

        [Fact]
        public void ListingWithoutCookieGivesNoOrders()
        {
            // Without a cookie, OrderItems is null rather than an empty list.
            Assert.Null(List("OTHER", "", "", 1, null).OrderItems);
        }
        #endregion

        #region Modifying
        [Fact]
        public void ModifyingChangesCompanyAndMailNo()
        {
            var request = new MODRequestMainNoAndCorp { Cookie = "login=seller", corpCode = "SF", mailNo = "SF0005", logisticsId = "1005", c_csrf = "token" };

            Assert.True(request.Execute().mSuccess);
            // Single() also checks that no other SF order falls on or after this start date.
            var order = List("SF", "2021-07-01", "").OrderItems.Single();
            Assert.Equal("1005", order.m_LogisticsId);
            Assert.Equal("SF", order.m_CorpName);
            Assert.Equal("SF0005", order.m_MailNo);
        }

        [Fact]
        public void ModifyingAnUnknownOrderFails()
        {
            var request = new MODRequestMainNoAndCorp { Cookie = "login=seller", corpCode = "SF", mailNo = "SF9999", logisticsId = "9999", c_csrf = "token" };

            Assert.False(request.Execute().mSuccess);
        }
        #endregion
    }
}

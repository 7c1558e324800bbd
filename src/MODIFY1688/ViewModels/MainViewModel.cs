using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using MODIFY1688.HttpAPIServer;
using MODIFY1688.Models;
using MvvmLight;
using MvvmLight.Command;
using MvvmLight.Threading;
namespace MODIFY1688.ViewModels
{
    /// <summary>
    /// 查询已发货订单，修改其物流公司和运单号
    /// </summary>
    public class MainViewModel : ViewModelBase<MainWindow, MainViewModel>
    {
        #region ctor
        public MainViewModel()
        {
            QueryCommand = new RelayCommand(Query);
            ModifyCommand = new RelayCommand(Modify);
        }
        #endregion

        #region Property
        private string m_Cookie;
        public string Cookie
        {
            get { return m_Cookie; }
            set { SetProperty(ref m_Cookie, value, () => Cookie); }
        }

        private string m_Csrf;
        public string Csrf
        {
            get { return m_Csrf; }
            set { SetProperty(ref m_Csrf, value, () => Csrf); }
        }

        private string m_GmtCreateStart;
        public string GmtCreateStart
        {
            get { return m_GmtCreateStart; }
            set { SetProperty(ref m_GmtCreateStart, value, () => GmtCreateStart); }
        }

        private string m_GmtCreateEnd;
        public string GmtCreateEnd
        {
            get { return m_GmtCreateEnd; }
            set { SetProperty(ref m_GmtCreateEnd, value, () => GmtCreateEnd); }
        }

        private string m_LogisticsCompany = "OTHER";
        public string LogisticsCompany
        {
            get { return m_LogisticsCompany; }
            set { SetProperty(ref m_LogisticsCompany, value, () => LogisticsCompany); }
        }

        private int m_Page = 1;
        public int Page
        {
            get { return m_Page; }
            set { SetProperty(ref m_Page, value, () => Page); }
        }

        private string m_CorpCode;
        public string CorpCode
        {
            get { return m_CorpCode; }
            set { SetProperty(ref m_CorpCode, value, () => CorpCode); }
        }

        private string m_Status;
        public string Status
        {
            get { return m_Status; }
            set { SetProperty(ref m_Status, value, () => Status); }
        }

        public ObservableCollection<OrderModel> Orders { get; } = new ObservableCollection<OrderModel>();

        public RelayCommand QueryCommand { get; private set; }

        public RelayCommand ModifyCommand { get; private set; }
        #endregion

        #region Method
        private void Query()
        {
            var request = new MODRequestOrder
            {
                Cookie = Cookie,
                sPage = Page,
                gmtCreateStart = GmtCreateStart,
                gmtCreateEnd = GmtCreateEnd,
                logisticsCompany = LogisticsCompany
            };
            Run(() =>
            {
                var items = request.Execute().OrderItems;
                DispatcherHelper.DefaultDispatcher.CheckInvoke(() =>
                {
                    Orders.Clear();
                    if (items != null)
                    {
                        foreach (var item in items)
                            Orders.Add(new OrderModel(item));
                    }
                    Status = $"查询到 {Orders.Count} 个订单";
                });
            });
        }

        private void Modify()
        {
            var orders = Orders.ToList();
            string cookie = Cookie, csrf = Csrf, corpCode = CorpCode;
            Run(() =>
            {
                int success = 0;
                foreach (var order in orders)
                {
                    var request = new MODRequestMainNoAndCorp
                    {
                        Cookie = cookie,
                        corpCode = corpCode,
                        mailNo = order.Item.m_MailNo,
                        logisticsId = order.Item.m_LogisticsId,
                        c_csrf = csrf
                    };
                    bool result = request.Execute().mSuccess;
                    if (result)
                        success++;
                    DispatcherHelper.DefaultDispatcher.CheckInvoke(() => order.Result = result ? "成功" : "失败");
                }
                DispatcherHelper.DefaultDispatcher.CheckInvoke(() => Status = $"修改成功 {success} 个，失败 {orders.Count - success} 个");
            });
        }

        /// <summary>
        /// 后台线程发送请求，异常信息显示到状态栏
        /// </summary>
        private void Run(Action action)
        {
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    DispatcherHelper.DefaultDispatcher.CheckInvoke(() => Status = ex.Message);
                }
            });
        }
        #endregion
    }
}

using MODIFY1688.HttpAPIServer;
using MvvmLight;
namespace MODIFY1688.Models
{
    /// <summary>
    /// 订单表格的一行：订单及其修改结果
    /// </summary>
    public class OrderModel : ObservableObject
    {
        public OrderModel(MODResponseOrder.OrderItem item)
        {
            Item = item;
        }

        public MODResponseOrder.OrderItem Item { get; private set; }

        private string m_Result;
        public string Result
        {
            get { return m_Result; }
            set { SetProperty(ref m_Result, value, () => Result); }
        }
    }
}

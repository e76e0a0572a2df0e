/*
 * Describes one endpoint: the route below the tracker's domain and the HTTP method
 * (GiftFireHoseConst.POST or GET). Subclasses set both in their constructor.
 */
namespace GiftFireHoseNetwork
{
    public class GiftFireHoseAPIOperation
    {
        /// <summary>
        /// 接口路由
        /// </summary>
        public string route;

        /// <summary>
        /// 请求方式
        /// </summary>
        public string method;
    }
}

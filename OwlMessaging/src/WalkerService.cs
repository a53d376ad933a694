/*
 * Hosts the given object as the Walker service: a ServiceHost with one default NetTcpBinding
 * endpoint at the address WalkerClient dials. obj must implement IOwlWalker.
 */
using System;

using System.ServiceModel;

//////////////////////////////
//Walkerサービス設定
//メンテナンス死ぬほどだるいからbindingをNetTcpBindingにバインドした
//////////////////////////////
namespace OwlMessaging
{
    public class WalkerService
    {
        //ホスト
        static ServiceHost serviceHost;

        //ホスト開始
        public static void Open(Object obj)
        {
            NetTcpBinding binding = new NetTcpBinding();
            string URI = "net.tcp://localhost:7835/Walker";

            // The opened host is kept in a static field; this class offers no way to close it.
            serviceHost = new ServiceHost(obj);
            //EndPoint(接続用の穴)設定
            serviceHost.AddServiceEndpoint(typeof(IOwlWalker), binding, URI);
            //開始
            serviceHost.Open();
        }

    }
}

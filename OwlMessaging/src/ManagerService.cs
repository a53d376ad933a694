/*
 * Hosts the given object as the Manager service: a ServiceHost with one default NetTcpBinding
 * endpoint at the address ManagerClient dials. obj must implement IOwlManager.
 */
using System;

using System.ServiceModel;

//////////////////////////////
//Managerサービス設定
//メンテナンス死ぬほどだるいからbindingをNetTcpBindingにバインドした
//////////////////////////////
namespace OwlMessaging
{
    public class ManagerService
    {
        //ホスト
        static ServiceHost serviceHost;

        //ホスト開始
        public static void Open(Object obj)
        {
            NetTcpBinding binding = new NetTcpBinding();
            string URI = "net.tcp://localhost:7836/Manager";

            // The opened host is kept in a static field; this class offers no way to close it.
            serviceHost = new ServiceHost(obj);
            //EndPoint(接続用の穴)設定
            serviceHost.AddServiceEndpoint(typeof(IOwlManager), binding, URI);
            //開始
            serviceHost.Open();
        }
    }
}

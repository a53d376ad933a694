/*
 * Declares the WCF contract that the Manager process hosts and ManagerClient calls. Request-reply
 * operations return the Manager's own ansKind code.
 */
using System.ServiceModel;

namespace OwlMessaging
{
    /// <summary>
    /// 通信概要を定義してるインターフェース
    /// </summary>
    [ServiceContract]
    public interface IOwlManager
    {
        //Managerで何かinvokeしたいときはここに追加
        [OperationContract]
        ManagerClient.ansKind SetPcdfileInfo(WalkerMessageInfo info);

        [OperationContract]
        ManagerClient.ansKind SetPcdfile(string filename);

        /// <summary>
        /// One-way: no reply comes back, so this operation cannot return a result code.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void SetRyubokuId(int id, string folderPath);

        [OperationContract(IsOneWay = true)]
        void SetRyubokuStatus(int id, int flag, bool isState, string folderPath);

        [OperationContract]
        ManagerClient.ansKind SetTreeInfo(WalkerTreeInfo info, string folderPath);

    }
}

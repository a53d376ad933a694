/*
 * Declares the WCF contract that the Walker process hosts and WalkerClient calls. Every operation
 * here is request-reply and returns a WalkerClient.ansKind code, so each caller waits for the
 * Walker's answer.
 */
using System.ServiceModel;

namespace OwlMessaging
{
    /// <summary>
    /// 通信概要を定義してるインターフェース
    /// </summary>
    [ServiceContract]
    public interface IOwlWalker
    {
        //Walkerで何かinvokeしたいときはここに追加
        [OperationContract]
        WalkerClient.ansKind SetPcdfileInfo(WalkerMessageInfo info);

        [OperationContract]
        WalkerClient.ansKind SetPcdfile(string filename);

        [OperationContract]
        WalkerClient.ansKind SetRyubokuId(int id);

        [OperationContract]
        WalkerClient.ansKind SetRyubokuStatus(int id,int flag);

        [OperationContract]
        WalkerClient.ansKind SendMessage(string msg);

        [OperationContract]
        WalkerClient.ansKind AskOpenFile(string PcdFolderPath);
    }
}

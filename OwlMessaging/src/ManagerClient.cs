/*
 * Sends calls from another process to the Manager service over net.tcp on this machine. Each
 * static method builds its own binding, channel factory and channel, makes one call, and closes
 * the factory through WalkerClient.CloseFactory, so no connection or state is shared between
 * calls. The result is the Manager's ansKind reply, or ERROR when nothing listens at the address.
 * Any other communication exception, a timeout included, reaches the caller after cleanup. The
 * address must match the one ManagerService.Open listens on.
 */
using System.ServiceModel;

///////////////////////////////////////////////////////////////////////////
//Managerプロセスへ接続
///////////////////////////////////////////////////////////////////////////

namespace OwlMessaging
{
    /// <summary>
    /// In ansKind, SUCCESS and CONFORM can only arrive as replies from the service, while ERROR is
    /// produced locally when the endpoint cannot be reached.
    /// </summary>
    public class ManagerClient
    {
        ///////////////////////////////////////////////////////////////////////////
        //定数
        //Managerでセットされているサービスのアドレス
        //なるべく変更は控えた方がいいとおもうよ
        private const string URI = "net.tcp://localhost:7836/Manager";
        ///////////////////////////////////////////////////////////////////////////

        //=====================================================
        //送信結果定義
        public enum ansKind
        {
            /// <summary>
            /// うまくいきました!
            /// </summary>
            SUCCESS = 0,
            /// <summary>
            /// 正常に処理が出来なかった時
            /// </summary>
            CONFORM = 1,
            /// <summary>
            /// 通信自体がおかしいとき
            /// </summary>
            ERROR = -1,
        }

        //=====================================================
        //静的な関数
        /// <summary>
        /// ManagerにPCDファイル情報を渡す
        /// </summary>
        /// <param name="info">invokeするコマンド</param>
        /// <returns>送信の是非</returns>
        public static ansKind SetPcdfileInfo(WalkerMessageInfo info)
        {
            // Both ends use a default NetTcpBinding, so changing the settings on one side alone
            // would stop them from connecting.
            NetTcpBinding binding = new NetTcpBinding();
            ChannelFactory<IOwlManager> factory = new ChannelFactory<IOwlManager>(binding, URI);
            // CreateChannel does not connect yet; the connection opens on the first call, which is
            // why the try block wraps the call and not this line.
            IOwlManager IF = factory.CreateChannel();

            try
            {
                // The return value is evaluated before finally runs, so the reply is already in
                // hand when the factory is closed.
                return IF.SetPcdfileInfo(info);
            }
            catch (EndpointNotFoundException)
            {
                // Raised when no service listens at URI; it is reported as ERROR instead of being
                // thrown.
                return ansKind.ERROR;
            }
            finally
            {
                // Closes the factory and the channel it created, falling back to Abort if closing
                // throws.
                WalkerClient.CloseFactory(factory);
            }
        }

        /// <summary>
        /// Follows the same pattern as SetPcdfileInfo. No OperationTimeout is set on Manager calls,
        /// so the binding's default send timeout applies.
        /// </summary>
        public static ansKind SetPcdfile(string filename)
        {
            NetTcpBinding binding = new NetTcpBinding();
            ChannelFactory<IOwlManager> factory = new ChannelFactory<IOwlManager>(binding, URI);
            IOwlManager IF = factory.CreateChannel();

            try
            {
                return IF.SetPcdfile(filename);
            }
            catch (EndpointNotFoundException)
            {
                return ansKind.ERROR;
            }
            finally
            {
                WalkerClient.CloseFactory(factory);
            }
        }

        /// <summary>
        /// ManagerにRyubokuID値を渡す
        /// </summary>
        /// <param name="id">RyubokuID</param>
        /// <param name="folderPath">フォルダパス</param>
        /// <returns>送信の是非</returns>
        public static ansKind SetRyubokuId(int id, string folderPath)
        {
            NetTcpBinding binding = new NetTcpBinding();
            ChannelFactory<IOwlManager> factory = new ChannelFactory<IOwlManager>(binding, URI);
            IOwlManager IF = factory.CreateChannel();

            try
            {
                // SetRyubokuId is one-way, so SUCCESS only means the message was handed to the
                // transport. How the Manager handles it, or whether it fails there, is not
                // reported back.
                IF.SetRyubokuId(id, folderPath);
                return ansKind.SUCCESS;
            }
            catch (EndpointNotFoundException)
            {
                return ansKind.ERROR;
            }
            finally
            {
                WalkerClient.CloseFactory(factory);
            }
        }

        /// <summary>
        /// ManagerにRyubokuのフラグ値を渡す
        /// </summary>
        /// <param name="flag">描画状態</param>
        /// <returns>送信の是非</returns>
        public static ansKind SetRyubokuStatus(int id, int flag, bool isState, string folderPath)
        {
            NetTcpBinding binding = new NetTcpBinding();
            ChannelFactory<IOwlManager> factory = new ChannelFactory<IOwlManager>(binding, URI);
            IOwlManager IF = factory.CreateChannel();

            try
            {
                // Also one-way: SUCCESS confirms only that the message was sent, not that it was
                // applied.
                IF.SetRyubokuStatus(id, flag, isState, folderPath);
                return ansKind.SUCCESS;
            }
            catch (EndpointNotFoundException)
            {
                return ansKind.ERROR;
            }
            finally
            {
                WalkerClient.CloseFactory(factory);
            }
        }

        /// <summary>
        /// Managerに座標等の情報を渡す
        /// </summary>
        /// <param name="info">立木情報</param>
        /// <returns>送信の是非</returns>
        public static ansKind SetTreeInfo(WalkerTreeInfo info, string folderPath)
        {
            NetTcpBinding binding = new NetTcpBinding();
            ChannelFactory<IOwlManager> factory = new ChannelFactory<IOwlManager>(binding, URI);
            IOwlManager IF = factory.CreateChannel();

            try
            {
                // info is serialized and sent by value, so changes the caller makes to its list
                // afterwards are not seen by the Manager.
                return IF.SetTreeInfo(info, folderPath);
            }
            catch (EndpointNotFoundException)
            {
                return ansKind.ERROR;
            }
            finally
            {
                WalkerClient.CloseFactory(factory);
            }
        }
    }
}

/*
 * Sends calls to the Walker service over net.tcp on this machine, and holds the factory cleanup
 * routine that ManagerClient also uses. Each static method builds a binding, factory and channel,
 * sets the channel's OperationTimeout from timeoutSec (180 seconds by default), makes one
 * request-reply call and closes the factory in finally, so no connection is shared between calls.
 * EndpointNotFoundException becomes ERROR; a TimeoutException or other communication exception
 * reaches the caller after cleanup. The address must match the one WalkerService.Open listens on.
 */
using System;
using System.ServiceModel;

///////////////////////////////////////////////////////////////////////////
//Walkerプロセスへ接続
///////////////////////////////////////////////////////////////////////////

namespace OwlMessaging
{
    /// <summary>
    /// ansKind mirrors ManagerClient.ansKind value for value, but it is a separate type, so the two
    /// cannot be assigned to each other without a cast.
    /// </summary>
    public class WalkerClient
    {
        ///////////////////////////////////////////////////////////////////////////
        //定数
        //OwlWalkerでセットされているサービスのアドレス
        //なるべく変更は控えた方がいいとおもうよ
        private const string URI = "net.tcp://localhost:7835/Walker";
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
        /// WalkerでPCDファイルを開く
        /// </summary>
        /// <param name="info">invokeするコマンド</param>
        /// <param name="timeoutSec">タイムアウト</param>
        /// <returns>送信の是非</returns>
        public static ansKind SetPcdfileInfo(WalkerMessageInfo info, int timeoutSec = 180)
        {
            NetTcpBinding binding = new NetTcpBinding();
            ChannelFactory<IOwlWalker> factory = new ChannelFactory<IOwlWalker>(binding, URI);
            // The cast succeeds because channels built by ChannelFactory implement
            // IContextChannel. The timeout set next bounds how long the call waits: timeoutSec 30
            // gives 00:00:30, and a slower reply throws TimeoutException.
            IOwlWalker IF = factory.CreateChannel();
            (IF as IContextChannel).OperationTimeout = TimeSpan.FromSeconds(timeoutSec);

            try
            {
                // Blocks until the Walker replies or the operation timeout expires.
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
                CloseFactory(factory);
            }
        }

        /// <summary>
        /// Follows the same pattern as SetPcdfileInfo, but only the file name is sent.
        /// </summary>
        public static ansKind SetPcdfile(string filename, int timeoutSec = 180)
        {
            NetTcpBinding binding = new NetTcpBinding();
            ChannelFactory<IOwlWalker> factory = new ChannelFactory<IOwlWalker>(binding, URI);
            IOwlWalker IF = factory.CreateChannel();
            (IF as IContextChannel).OperationTimeout = TimeSpan.FromSeconds(timeoutSec);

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
                CloseFactory(factory);
            }
        }

        /// <summary>
        /// WalkerにRyubokuID値を渡す
        /// </summary>
        /// <param name="id">RyubokuID</param>
        /// <param name="timeoutSec">タイムアウト</param>
        /// <returns>送信の是非</returns>
        public static ansKind SetRyubokuId(int id, int timeoutSec = 180)
        {
            NetTcpBinding binding = new NetTcpBinding();
            ChannelFactory<IOwlWalker> factory = new ChannelFactory<IOwlWalker>(binding, URI);
            IOwlWalker IF = factory.CreateChannel();
            (IF as IContextChannel).OperationTimeout = TimeSpan.FromSeconds(timeoutSec);

            try
            {
                // Unlike the Manager contract, SetRyubokuId is request-reply here, so the returned
                // code is the Walker's own answer.
                return IF.SetRyubokuId(id);
            }
            catch (EndpointNotFoundException)
            {
                return ansKind.ERROR;
            }
            finally
            {
                CloseFactory(factory);
            }
        }

        /// <summary>
        /// WalkerにRyubokuのフラグ値を渡す
        /// </summary>
        /// <param name="flag">描画状態フラグ</param>
        /// <param name="timeoutSec">タイムアウト</param>
        /// <returns>送信の是非</returns>
        public static ansKind SetRyubokuStatus(int id, int flag, int timeoutSec = 180)
        {
            NetTcpBinding binding = new NetTcpBinding();
            ChannelFactory<IOwlWalker> factory = new ChannelFactory<IOwlWalker>(binding, URI);
            IOwlWalker IF = factory.CreateChannel();
            (IF as IContextChannel).OperationTimeout = TimeSpan.FromSeconds(timeoutSec);

            try
            {
                // Request-reply as well, so the caller waits up to timeoutSec for the Walker's
                // result.
                return IF.SetRyubokuStatus(id, flag);
            }
            catch (EndpointNotFoundException)
            {
                return ansKind.ERROR;
            }
            finally
            {
                CloseFactory(factory);
            }
        }

        /// <summary>
        /// Walkerで何らかメッセージを送る
        /// </summary>
        /// <param name="msg">送りたい文章</param>
        /// <param name="timeoutSec">タイムアウト</param>
        /// <returns>送信の是非</returns>
        public static ansKind SendMessage(string msg, int timeoutSec = 180)
        {
            NetTcpBinding binding = new NetTcpBinding();
            ChannelFactory<IOwlWalker> factory = new ChannelFactory<IOwlWalker>(binding, URI);
            IOwlWalker IF = factory.CreateChannel();
            (IF as IContextChannel).OperationTimeout = TimeSpan.FromSeconds(timeoutSec);

            try
            {
                // The string is sent as is; its meaning is decided by the Walker's implementation.
                return IF.SendMessage(msg);
            }
            catch (EndpointNotFoundException)
            {
                return ansKind.ERROR;
            }
            finally
            {
                CloseFactory(factory);
            }
        }

        /// <summary>
        /// 指定ディレクトリ以下を表示する
        /// </summary>
        /// <param name="PcdFolderPath">ディレクトリパス</param>
        /// <param name="timeoutSec">タイムアウト</param>
        /// <returns>送信の是非</returns>
        public static ansKind AskOpenFile(string PcdFolderPath, int timeoutSec = 180)
        {
            NetTcpBinding binding = new NetTcpBinding();
            ChannelFactory<IOwlWalker> factory = new ChannelFactory<IOwlWalker>(binding, URI);
            IOwlWalker IF = factory.CreateChannel();
            (IF as IContextChannel).OperationTimeout = TimeSpan.FromSeconds(timeoutSec);

            try
            {
                // The folder path is passed through unchanged and is not checked locally.
                return IF.AskOpenFile(PcdFolderPath);
            }
            catch (EndpointNotFoundException)
            {
                return ansKind.ERROR;
            }
            finally
            {
                CloseFactory(factory);
            }
        }

        /// <summary>
        /// チャネルファクトリと、それが作ったチャネルを閉じる(閉じられない場合は中止する)。ManagerClientも使う。
        /// </summary>
        /// <param name="factory">チャネルファクトリ</param>
        internal static void CloseFactory(ChannelFactory factory)
        {
            // Close shuts the factory down gracefully and also closes the channels it created. It
            // can throw, for example when a channel has faulted after a failed call.
            try
            {
                factory.Close();
            }
            catch
            {
                // The bare catch swallows any failure from Close, so cleanup inside a finally
                // block never replaces the caller's return value or exception. Abort then drops
                // the connection without a graceful shutdown.
                factory.Abort();
            }
        }
    }
}

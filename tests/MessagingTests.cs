/*
 * Tests the net.tcp messaging between the two sides using in-process fake services. The fakes
 * record each incoming call as a line of text and return fixed answers. Each test hosts a fake
 * instance, calls the static client methods and compares both the returned answers and the
 * recorded lines. The Walker fake answers every call, so its record is complete once each client
 * call returns. The Manager's void methods can arrive later, so the test waits on the Manager's
 * lock before the next call to keep the recorded order fixed. Finally, the TCP connection table is
 * checked for client sockets still established to the service port.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.ServiceModel;
using System.Threading;
using OwlMessaging;
using Xunit;

namespace OWLTests
{
    /// <summary>テストのWalker: 受け取った引数を記録し、決めた答えを返す</summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class TestWalker : IOwlWalker
    {
        /// <summary>
        /// Read without a lock, because every Walker method returns an answer, so each call has run
        /// before the client call returns to the test thread.
        /// </summary>
        public List<string> Calls = new List<string>();

        /// <summary>
        /// Each entry is the method's tag followed by its arguments, separated by spaces, and the
        /// test's expected strings follow exactly this format.
        /// </summary>
        public WalkerClient.ansKind SetPcdfileInfo(WalkerMessageInfo info) { Calls.Add("info " + info.PcdFilePath + " " + info.PcdStep); return WalkerClient.ansKind.CONFORM; }
        public WalkerClient.ansKind SetPcdfile(string filename) { Calls.Add("file " + filename); return WalkerClient.ansKind.SUCCESS; }
        public WalkerClient.ansKind SetRyubokuId(int id) { Calls.Add("id " + id); return WalkerClient.ansKind.CONFORM; }
        public WalkerClient.ansKind SetRyubokuStatus(int id, int flag) { Calls.Add("status " + id + " " + flag); return WalkerClient.ansKind.CONFORM; }
        public WalkerClient.ansKind SendMessage(string msg) { Calls.Add("msg " + msg); return WalkerClient.ansKind.SUCCESS; }
        public WalkerClient.ansKind AskOpenFile(string PcdFolderPath) { Calls.Add("open " + PcdFolderPath); return WalkerClient.ansKind.CONFORM; }
    }

    /// <summary>テストのManager: 受け取った引数を記録し、決めた答えを返す</summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class TestManager : IOwlManager
    {
        /// <summary>
        /// Shared between WCF worker threads, which write through Record, and the test thread in
        /// WaitFor. Both sides take the list's own lock.
        /// </summary>
        public List<string> Calls = new List<string>();

        public ManagerClient.ansKind SetPcdfileInfo(WalkerMessageInfo info) { Record("info " + info.PcdFilePath + " " + info.PcdStep); return ManagerClient.ansKind.CONFORM; }
        public ManagerClient.ansKind SetPcdfile(string filename) { Record("file " + filename); return ManagerClient.ansKind.SUCCESS; }
        public void SetRyubokuId(int id, string folderPath) { Record("id " + id + " " + folderPath); }
        public void SetRyubokuStatus(int id, int flag, bool isState, string folderPath) { Record("status " + id + " " + flag + " " + isState + " " + folderPath); }

        public ManagerClient.ansKind SetTreeInfo(WalkerTreeInfo info, string folderPath)
        {
            // Only the first item is recorded, together with the list count, so the line shows
            // both that one entry arrived and its field values. An empty list throws
            // ArgumentOutOfRangeException here.
            TreePosItem item = info.TreePosItemList[0];
            Record("tree " + info.TreePosItemList.Count + " " + item.ID + " " + item.X + " " + item.Y + " " + item.Z + " " + item.Height + " " + item.DBH + " " + folderPath);
            return ManagerClient.ansKind.CONFORM;
        }

        private void Record(string call)
        {
            lock (Calls)
            {
                Calls.Add(call);
                // PulseAll inside the lock wakes WaitFor, which then re-checks the count after
                // every new record.
                Monitor.PulseAll(Calls);
            }
        }

        /// <summary>一方向の呼び出しが届くまで待つ</summary>
        public void WaitFor(int count)
        {
            lock (Calls)
            {
                // Loops until count records exist. Monitor.Wait returns false after 10 seconds
                // without a pulse, which ends the wait without failing and leaves any shortfall to
                // the assertions. For example, WaitFor(3) returns once info, file and id are
                // recorded.
                while (Calls.Count < count && Monitor.Wait(Calls, 10000)) { }
            }
        }
    }

    /// <summary>
    /// WalkerとManagerの間のnet.tcp通信(OwlMessaging)。各サービスは一度だけ開く。
    /// </summary>
    public class MessagingTests
    {
        /// <summary>指定したポートへの、つながったままのクライアント接続の数</summary>
        private static int OpenConnections(int port)
        {
            // Counts established connections whose remote port is the given port, which are the
            // client-side sockets. Accepted server-side sockets have that port as their local end,
            // so they are not counted.
            return IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections().Count(c => c.State == TcpState.Established && c.RemoteEndPoint.Port == port);
        }

        [Fact]
        public void WalkerClientCallsReachTheWalkerService()
        {
            TestWalker walker = new TestWalker();
            // The fake instance itself answers the calls, so its Calls list is the record checked
            // below.
            WalkerService.Open(walker);

            Assert.Equal(WalkerClient.ansKind.CONFORM, WalkerClient.SetPcdfileInfo(new WalkerMessageInfo("/data/a.pcd", 3)));
            Assert.Equal(WalkerClient.ansKind.SUCCESS, WalkerClient.SetPcdfile("b.pcd"));
            Assert.Equal(WalkerClient.ansKind.CONFORM, WalkerClient.SetRyubokuId(42));  // Walkerの答えをそのまま返す
            Assert.Equal(WalkerClient.ansKind.CONFORM, WalkerClient.SetRyubokuStatus(42, 16));
            Assert.Equal(WalkerClient.ansKind.SUCCESS, WalkerClient.SendMessage("こんにちは"));
            Assert.Equal(WalkerClient.ansKind.CONFORM, WalkerClient.AskOpenFile("/data"));

            Assert.Equal(new[] { "info /data/a.pcd 3", "file b.pcd", "id 42", "status 42 16", "msg こんにちは", "open /data" }, walker.Calls);
            Assert.Equal(0, OpenConnections(7835));  // 呼び出しごとに接続を閉じる
        }

        [Fact]
        public void ManagerClientCallsReachTheManagerService()
        {
            TestManager manager = new TestManager();
            ManagerService.Open(manager);
            WalkerTreeInfo treeInfo = new WalkerTreeInfo();
            treeInfo.TreePosItemList.Add(new TreePosItem { ID = 7, X = 1.5f, Y = -2.5f, Z = 0.25f, Height = 18.5f, DBH = 32.5f });

            Assert.Equal(ManagerClient.ansKind.CONFORM, ManagerClient.SetPcdfileInfo(new WalkerMessageInfo("/data/a.pcd", 3)));
            Assert.Equal(ManagerClient.ansKind.SUCCESS, ManagerClient.SetPcdfile("b.pcd"));
            // The client reports SUCCESS here even though the service method returns nothing.
            Assert.Equal(ManagerClient.ansKind.SUCCESS, ManagerClient.SetRyubokuId(42, "/plot"));
            // The id call may be recorded after the client returns. Waiting for three records
            // (info, file, id) before sending status keeps the order in Calls fixed.
            manager.WaitFor(3);
            Assert.Equal(ManagerClient.ansKind.SUCCESS, ManagerClient.SetRyubokuStatus(42, 16, true, "/plot"));
            manager.WaitFor(4);
            Assert.Equal(ManagerClient.ansKind.CONFORM, ManagerClient.SetTreeInfo(treeInfo, "/plot"));

            // The tree line reads: count 1, ID 7, then X, Y, Z, Height and DBH in the order Record
            // writes them, and finally the folder path.
            Assert.Equal(new[] { "info /data/a.pcd 3", "file b.pcd", "id 42 /plot", "status 42 16 True /plot", "tree 1 7 1.5 -2.5 0.25 18.5 32.5 /plot" }, manager.Calls);
            Assert.Equal(0, OpenConnections(7836));
        }
    }
}

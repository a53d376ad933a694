/*
 * Creates and fills OpenGL buffer objects for vertex positions, byte colors and integer indices
 * through OpenTK. CreateVertex generates three buffer ids in turn and passes each list to
 * UpdateVBOData, which picks the buffer target from the data kind and a static or dynamic usage
 * hint from a flag, then copies the list into the buffer. CreateEmptyVertex and the flagless
 * CreateVertex overload reuse this path with empty lists or all-false flags.
 * UpdateVBODataBeginInvoke queues the same upload on a control's thread, and the helper keeps no
 * state of its own.
 */
namespace Core
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using OpenTK;
    using OpenTK.Graphics.OpenGL;

    /// <summary>
    /// VBO機能を提供するクラスです。
    /// </summary>
    static class VboHelper
    {
        #region 定数値及び型

        /// <summary>
        /// VBOのタイプを表します。
        /// </summary>
        public enum VboDataKind
        {
            /// <summary>
            /// 頂点座標配列専用の BufferObject を示します
            /// </summary>
            Vertex = 0,
            /// <summary>
            /// 表現色配列専用の BufferObject を示します。
            /// </summary>
            Color = 1,
            /// <summary>
            /// インデックス配列専用の BufferObject を示します
            /// </summary>
            Index = 2
        }

        /// <summary>
        /// Holds one flag per buffer kind; a true flag makes UpdateVBOData upload that buffer with
        /// the DynamicDraw hint instead of StaticDraw.
        /// </summary>
        public class DynamicDrawFlags
        {
            public bool Vertex;
            public bool Color;
            public bool Index;
        }

        /// <summary>
        /// 更新のための要求用パラメータのクラスです。
        /// 固定化
        /// </summary>
        /// <typeparam name="DataType"></typeparam>
        private delegate void UpdateVboDataCallback<DataType>(int dataID, List<DataType> dataList,
            VboHelper.VboDataKind vboDataType, bool dynamicDrawFlag) where DataType : struct;

        #endregion

        #region VBOアクセス用

        /// <summary>
        /// VBOIDを作成します。
        /// 動的描画フラグはすべて false で作成します
        /// </summary>
        /// <param name="vlist"></param>
        /// <param name="clist"></param>
        /// <param name="llist"></param>
        /// <param name="vboid"></param>
        /// <param name="colid"></param>
        /// <param name="idxid"></param>
        public static void CreateVertex(
            List<Vector3> vlist,
            List<byte> clist,
            List<int> llist,
            out int vboid,
            out int colid,
            out int idxid)
        {
            // All flags start false, so every buffer created through this overload gets the
            // StaticDraw hint.
            VboHelper.DynamicDrawFlags vdf = new DynamicDrawFlags();
            vdf.Vertex = false;
            vdf.Color = false;
            vdf.Index = false;
            VboHelper.CreateVertex(vlist, clist, llist, vdf,
                out vboid, out colid, out idxid);
        }

        /// <summary>
        /// VBOIDを作成します。
        /// 後は乱れてきたら、各コンポーネント更新して対応して下さい
        /// </summary>
        /// <param name="vlist"></param>
        /// <param name="clist"></param>
        /// <param name="llist"></param>
        /// <param name="vboDynamicDrawFlag"></param>
        /// <param name="vboid"></param>
        /// <param name="colid"></param>
        /// <param name="idxid"></param>
        public static void CreateVertex(
            List<Vector3> vlist,
            List<byte> clist,
            List<int> llist,
            VboHelper.DynamicDrawFlags vboDynamicDrawFlag,
            out int vboid,
            out int colid,
            out int idxid)
        {
            //1つ一つ作る
            GL.GenBuffers(1, out vboid);
            // Each id is generated and then filled at once, in the order vertex, color, index, so
            // every returned id already has storage bound to it.
            UpdateVBOData<Vector3>(vboid, vlist, VboHelper.VboDataKind.Vertex, vboDynamicDrawFlag.Vertex);
            GL.GenBuffers(1, out colid);
            UpdateVBOData<byte>(colid, clist, VboHelper.VboDataKind.Color, vboDynamicDrawFlag.Color);
            GL.GenBuffers(1, out idxid);
            UpdateVBOData<int>(idxid, llist, VboHelper.VboDataKind.Index, vboDynamicDrawFlag.Index);
        }

        /// <summary>
        /// プロセスリソース競合を回避したビジーunit呼び出しを行います。
        /// 基本的にサロゲートを用いて、BeingInvoke して行数を短縮させる関係で、
        /// 将来的に２つ目のパラメータにデリゲートが来てしまうのが共通化される。
        /// </summary>
        /// <typeparam name="DataType"></typeparam>
        /// <param name="callControl"></param>
        /// <param name="dataID"></param>
        /// <param name="dataList"></param>
        /// <param name="vboDataType"></param>
        /// <param name="dynamicDrawFlag"></param>
        public static void UpdateVBODataBeginInvoke<DataType>(
            Control callControl,
            int dataID, List<DataType> dataList,
            VboHelper.VboDataKind vboDataType, bool dynamicDrawFlag)
            where DataType : struct
        {
            // Queues UpdateVBOData on the thread that owns callControl's handle and returns
            // without waiting, so the list passed in should not be changed until the upload has
            // run.
            callControl.BeginInvoke(new UpdateVboDataCallback<DataType>(UpdateVBOData<DataType>), new object[] { dataID, dataList, vboDataType, dynamicDrawFlag });
        }

        /// <summary>
        /// VBOIDを書く
        /// </summary>
        /// <typeparam name="DataType"></typeparam>
        /// <param name="dataID"></param>
        /// <param name="dataList"></param>
        /// <param name="vboDataType">VBOはコマンドの部分でVBOが細分化されているので、</param>
        /// <param name="dynamicDrawFlag">一番都合の良い実装をしてください</param>
        public static void UpdateVBOData<DataType>(
            int dataID, List<DataType> dataList,
            VboHelper.VboDataKind vboDataType,
            bool dynamicDrawFlag) where DataType : struct
        {
            // Only Vertex, Color and Index are mapped below; any other kind leaves the target as
            // this zero value.
            BufferTarget vdt = (BufferTarget)0;

            // Vertex and color data share ArrayBuffer, while index data needs ElementArrayBuffer.
            if (vboDataType == VboHelper.VboDataKind.Vertex || vboDataType == VboHelper.VboDataKind.Color)
            {
                vdt = BufferTarget.ArrayBuffer;
            }
            if (vboDataType == VboHelper.VboDataKind.Index)
            {
                vdt = BufferTarget.ElementArrayBuffer;
            }
            BufferUsageHint dfh = (dynamicDrawFlag) ? BufferUsageHint.DynamicDraw : BufferUsageHint.StaticDraw;

            //ListへのArrayアクセス
            DataType[] dtarray = dataList.ToArray();
            // Size is in bytes: for example, 10 Vector3 items of three floats give 10 * 12 = 120
            // bytes, and 40 color bytes give 40 bytes.
            int vboDtSize = dtarray.Length * Marshal.SizeOf(default(DataType));
            // BufferData acts on whatever buffer is bound to the target, so dataID must be bound
            // first.
            GL.BindBuffer(vdt, dataID);
            GL.BufferData<DataType>(vdt, (IntPtr)vboDtSize, dtarray, dfh);
            // Unbinding leaves the target at 0, so later buffer calls on the same target do not
            // change this buffer.
            GL.BindBuffer(vdt, 0);
            GL.UnmapBuffer(vdt);
        }

        /// <summary>
        /// VBOIDの三種類を作るだけ作って返します
        /// </summary>
        /// <param name="vboid"></param>
        /// <param name="colid"></param>
        /// <param name="idxid"></param>
        public static void CreateEmptyVertex(out int vboid, out int colid, out int idxid)
        {
            // With empty lists each buffer is sized at 0 bytes, so the three ids exist but hold no
            // data until UpdateVBOData fills them with real lists.
            List<Vector3> vlist = new List<Vector3>();
            List<byte> clist = new List<byte>();
            List<int> llist = new List<int>();
            CreateVertex(vlist, clist, llist, out vboid, out colid, out idxid);
        }

        #endregion
    }
}

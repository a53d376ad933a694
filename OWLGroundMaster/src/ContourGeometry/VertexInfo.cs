namespace ContourGeometry
{
    using System;

    /// <summary>
    /// 折れ線の端点の情報
    /// </summary>
    internal class VertexInfo
    {
        /// <summary>
        /// 折れ線情報のインデックス
        /// </summary>
        internal int Index { get; private set; } = -1;

        /// <summary>端点の状態</summary>
        internal VertexInfo.VertexState State { get; private set; } = VertexInfo.VertexState.Second;


        /// <summary>
        /// Note that a new instance starts with Index -1 and State Second rather than Unassigned,
        /// so two fresh instances compare equal in EqualsVertex.
        /// </summary>
        internal VertexInfo() { }


        /// <summary>
        /// 新しいインデックスを指定する。
        /// </summary>
        /// <param name="index">セットする順番(番号)</param>
        internal void SetIndex(int index)
        {
            Index = index;
        }

        /// <summary>
        /// 端点の状態を指定する。
        /// </summary>
        /// <param name="state">端点の状態</param>
        internal void SetState(VertexInfo.VertexState state)
        {
            State = state;
        }


        /// <summary>
        /// 自身とインデックスと端点の状態の値が同じかどうか
        /// </summary>
        /// <param name="vertexInfo">比較対象の曲線の情報</param>
        /// <returns>自身とインデックスと端点の状態の値が同じかどうか</returns>
        internal bool EqualsVertex(VertexInfo vertexInfo)
        {
            // Equal only when both the index and the end state match; a null argument throws
            // NullReferenceException.
            bool result = true;

            result &= vertexInfo.Index == Index; // 曲線の情報
            result &= vertexInfo.State == State; // 曲線の情報の端点に関する情報

            return result;
        }


        /// <summary>
        /// 端点の状態
        /// </summary>
        internal enum VertexState
        {
            Unassigned = 0,
            First = 1,
            Second = 2,
        }
    }
}

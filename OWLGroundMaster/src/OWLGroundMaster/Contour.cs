/*
 * Builds and holds the contour lines of a ground model; the data-taking constructors pass a
 * GroundData to GetListContourLine and keep the result in LineList. GetContourLineElement
 * interpolates where a contour height crosses an edge between two points. GetPolyLineList sorts
 * straight segments by left x, chains those whose ends meet in the x–z plane into polylines, then
 * passes them to Resolve, which joins polylines that share an endpoint and reverses one where
 * their directions clash. The ignored length is a static value shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace OWLGroundMaster
{
    using OpenTK;
    using ContourGeometry;

    /// <summary>
    /// 等高線情報クラス
    /// </summary>
    public partial class Contour
    {
        /// <summary>無視する等高線の長さ(default : 15)</summary>
        private static float ignoredLength = 15.0f;

        /// <summary>等高線</summary>
        public List<ContourLine> LineList { get; private set; } = null;

        /// <summary>無視する等高線の長さ(default : 15)</summary>
        public static float ContourIgnoredLength { get { return ignoredLength; } private set { ignoredLength = value; } }

        /// <summary>
        /// 等高線のコンストラクタ
        /// </summary>
        /// <param name="vtkFilePath">vtkファイルのパス</param>
        /// <param name="contourInterval">等高線の間隔</param>
        /// <param name="isPolyLine">求めた等高線を折れ線に変換するかどうか</param>
        public Contour(string vtkFilePath, float contourInterval, bool isPolyLine) :
            this(vtkFilePath, contourInterval, isPolyLine, null)
        { }

        /// <summary>
        /// 等高線のコンストラクタ
        /// </summary>
        /// <param name="vtkFilePath">vtkファイルのパス</param>
        /// <param name="contourInterval">等高線の間隔</param>
        /// <param name="isPolyLine">求めた等高線を折れ線に変換するかどうか</param>
        /// <param name="referencePointGroundHeight">基準点上での標高</param>
        public Contour(string vtkFilePath, float contourInterval, bool isPolyLine, float? referencePointGroundHeight)
        {
            // The file is read again on every call; if it is not valid, the GroundData stays
            // unloaded and is still passed on.
            GroundData groundData = new GroundData(vtkFilePath);

            this.LineList = GetListContourLine(groundData, contourInterval, isPolyLine, referencePointGroundHeight);
        }

        /// <summary>
        /// 等高線のコンストラクタ
        /// </summary>
        /// <param name="groundData">地面モデルデータ</param>
        /// <param name="contourInterval">等高線の間隔</param>
        /// <param name="isPolyLine">求めた等高線を折れ線に変換するかどうか</param>
        public Contour(GroundData groundData, float contourInterval, bool isPolyLine) :
            this(groundData, contourInterval, isPolyLine, null)
        { }

        /// <summary>
        /// 等高線のコンストラクタ
        /// </summary>
        /// <param name="groundData">地面モデルデータ</param>
        /// <param name="contourInterval">等高線の間隔</param>
        /// <param name="isPolyLine">求めた等高線を折れ線に変換するかどうか</param>
        /// <param name="referencePointGroundHeight">基準点上での標高</param>
        public Contour(GroundData groundData, float contourInterval, bool isPolyLine, float? referencePointGroundHeight)
        {
            this.LineList = GetListContourLine(groundData, contourInterval, isPolyLine, referencePointGroundHeight);
        }

        /// <summary>
        /// 等高線情報クラスのコンストラクタ
        /// </summary>
        public Contour()
        { }

        /// <summary>
        /// 等高線情報クラスのクローンを作る
        /// </summary>
        /// <param name="cloneContour">関数を実行して出来たクローンの等高線情報クラス</param>
        public void Clone(ref Contour cloneContour)
        {
            // A null LineList stays null in the clone rather than becoming an empty list.
            if (this.LineList != null)
            {
                cloneContour.LineList = new List<ContourLine>();

                for (int i = 0; i < this.LineList.Count; i++)
                {
                    // Each line goes through ContourLine.Clone, so the clone gets its own point
                    // arrays but shares whatever that method shares.
                    ContourLine duplicationLine = this.LineList[i].Clone();

                    cloneContour.LineList.Add(duplicationLine);
                }
            }

            else
            {
                cloneContour.LineList = null;
            }

            int CloneVariableNumber = 2; // メンバ変数の数

            // GetProperties returns public instance and static properties, here LineList and
            // ContourIgnoredLength, hence 2; if the count changes, a message from StringTable is
            // shown so an uncopied property does not pass unnoticed.
            if (typeof(Contour).GetProperties().Length != CloneVariableNumber)
            {
                System.Windows.Forms.MessageBox.Show((string)ContourGeometry.StringTable.DecodeSegment240());
            }
        }

        /// <summary>
        /// 等高線情報クラスのクローンを作る
        /// </summary>
        /// <returns>クローンの等高線情報クラス</returns>
        public Contour Clone()
        {
            // Starts from an empty Contour whose LineList is null, then fills it through the ref
            // overload.
            Contour cloneContour = new Contour();
            this.Clone(ref cloneContour);

            return cloneContour;
        }


        /// <summary>
        /// 等高線要素を求める。
        /// </summary>
        /// <param name="vertices">格子を構成する点の配列</param>
        /// <param name="lowVertexIndex">一番下の点のインデックス</param>
        /// <param name="highVertexIndex">一番上の点のインデックス</param>
        /// <param name="height">等高線の高さ</param>
        /// <returns>等高線要素</returns>
        private Vector3 GetContourLineElement(Vector3[] vertices, int lowVertexIndex, int highVertexIndex, float height)
        {
            Vector3 pointLow = vertices[lowVertexIndex]; // 一番下の点
            Vector3 pointHigh = vertices[highVertexIndex]; // 一番上の点

            Vector3 heightDirectionVector = pointHigh - pointLow; // 高さ方向の方を向いているベクトル

            float lowPointHeightToContourHeight = height - pointLow.Y; // 低い方から等高線の高さまでの高さ

            // Linear interpolation along the edge: low point y=10, high point y=20 and contour
            // height 14 give rate (14-10)/10 = 0.4, so the result lies 40% of the way from low to
            // high, with x and z scaled alike and y equal to 14.
            float rate = lowPointHeightToContourHeight / heightDirectionVector.Y; // 高さ方向のベクトル(格子の側面を上下に二分する線分)のうち、等高線が通過する地点を求めるための割合

            Vector3 contourLineElement = pointLow + rate * heightDirectionVector; // 等高線要素
            return contourLineElement;
        }


        /// <summary>
        /// 線分をつなげて折れ線を求める。
        /// </summary>
        /// <param name="segments">線分</param>
        /// <returns>線分から求めた折れ線</returns>
        private List<Vector3[]> GetPolyLineList(List<LineSegment> segments)
        {
            // 左の頂点のx座標を基準に昇順に並べ変え
            Comparison<LineSegment> comparerHandler = (lineSegmentA, lineSegmentB) =>
            {
                float lineSegmentALeftXCoordinate = lineSegmentA.LeftVertex.X;
                float lineSegmentBLeftXCoordinate = lineSegmentB.LeftVertex.X;

                // Math.Sign maps the difference to -1, 0 or 1; equal left x compare as equal, and
                // List.Sort is not stable, so such ties may come out in any order.
                return Math.Sign(lineSegmentALeftXCoordinate - lineSegmentBLeftXCoordinate);
            };
            // The caller's list is sorted in place, and the loop below removes every element, so
            // the list passed in ends empty.
            segments.Sort(comparerHandler);

            List<List<Vector3>> polyLines = new List<List<Vector3>>(); // 複数の折れ線を要素に持つ動的配列

            // Each pass starts a polyline from the leftmost remaining segment and grows it only at
            // its tail, scanning the later segments once in sorted order.
            while (segments.Count > 0)
            {
                List<Vector3> polyLine = new List<Vector3>(); // 折れ線
                LineSegment removedLineSegment = segments[0];

                polyLine.Add(removedLineSegment.LeftVertex);
                polyLine.Add(removedLineSegment.RightVertex);

                segments.RemoveAt(0); // 新しい折れ線を作るため、これから処理を行う線分(先頭要素)は、すでに処理を行った線分(list)から取り除く

                // segmentNumber is kept equal to segments.Count as segments are removed inside the
                // loop.
                int segmentNumber = segments.Count;
                for (int i = 0; i < segmentNumber; i++)
                {
                    int lastVertexIndex = polyLine.Count - 1;
                    Vector3 lineSegmentPolyLineLastElement = polyLine[lastVertexIndex]; // 折れ線の末尾要素
                    // Positive when the last piece of the polyline moved right; zero or negative
                    // when it stayed at the same x or moved left.
                    float lineSegmentPolyLineLastElementToSecondLastElementXAxisDistance = lineSegmentPolyLineLastElement.X - polyLine[lastVertexIndex - 1].X; // 折れ線の末尾の線分のx方向への距離
                    int lineSegmentPolyLineLastElementToSecondLastElementDirectionSign = Math.Sign(lineSegmentPolyLineLastElementToSecondLastElementXAxisDistance); // 線分が延びている方向(線分の末尾要素への方向)

                    LineSegment lineSegment = segments[i];

                    if (lineSegmentPolyLineLastElementToSecondLastElementDirectionSign > 0) // 左から右(基本的な場合)
                    {
                        // Segments are sorted by left x, so once a left end lies right of the
                        // tail, no later segment can start at the tail and the scan stops.
                        if (lineSegment.LeftVertex.X > lineSegmentPolyLineLastElement.X) // 現在の線分の左の頂点が折れ線の末尾要素より右側に存在する場合
                        {
                            break; // もはや現在の線分と直線のつながりはない
                        }
                    }

                    else if (lineSegment.RightVertex.X < lineSegmentPolyLineLastElement.X) // 右から左
                    {
                        break; // もはや現在の線分と直線のつながりはない
                    }

                    // A segment may touch the tail with either end; its other end becomes the new
                    // tail, and later checks in this same scan compare against that new tail.
                    bool isConnectedLeftPoint = IsNearlyMatch(lineSegment.LeftVertex, lineSegmentPolyLineLastElement); // 線分の左側にある点が直線の末尾の点と近い場合、線分はそれにつながるようにしか並ばない
                    if (isConnectedLeftPoint)
                    {
                        polyLine.Add(lineSegment.RightVertex);
                        segments.RemoveAt(i);
                        segmentNumber--;
                        // After RemoveAt the next segment shifts into slot i, so decrementing i
                        // makes the next iteration examine it instead of skipping it.
                        i--; // 取り除いた線分の次の線分が同じインデックスに来る

                        continue;
                    }

                    bool isConnectedRightPoint = IsNearlyMatch(lineSegment.RightVertex, lineSegmentPolyLineLastElement); // 線分の右側にある点が直線の末尾の点と近い場合、線分はそれにつながるようにしか並ばない
                    if (isConnectedRightPoint)
                    {
                        polyLine.Add(lineSegment.LeftVertex);
                        segments.RemoveAt(i);
                        segmentNumber--;
                        i--; // 取り除いた線分の次の線分が同じインデックスに来る
                    }
                }

                // A polyline that met no further segment is kept as a two-point piece.
                polyLines.Add(polyLine);
            }

            // Pieces of one contour that the single forward scan left apart, such as two polylines
            // meeting end to end, are joined here.
            List<Vector3[]> outputPolyLineList = Resolve(polyLines); // 端点を共有する折れ線をつなげる

            return outputPolyLineList;
        }


        /// <summary>
        /// 2点の座標が近いか(ほぼ等しいか)どうか
        /// </summary>
        /// <param name="leftPoint">数直線の左側にある点</param>
        /// <param name="rightPoint">数直線の右側にある点</param>
        /// <returns>2点の座標が近いかどうか</returns>
        private bool IsNearlyMatch(Vector3 leftPoint, Vector3 rightPoint)
        {
            // Only x and z are compared, each within 1e-6, and y is ignored; absolute differences
            // are used, so argument order does not matter.
            float distanceX = rightPoint.X - leftPoint.X;
            if (Math.Abs(distanceX) > 1e-6)
            {
                return false;
            }

            float distanceZ = rightPoint.Z - leftPoint.Z;
            if (Math.Abs(distanceZ) > 1e-6)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// 指定したインデックスの折れ線を指している折れ線情報を全て求める。
        /// </summary>
        /// <param name="connectedPolyLines">折れ線情報</param>
        /// <param name="searchPolyLineIndex">折れ線情報を検索する折れ線のインデックス</param>
        /// <returns>指定したインデックスの折れ線を指している折れ線情報</returns>
        private List<VertexInfo[]> GetConnectedPolyLineElement(List<VertexInfo[]> connectedPolyLines, int searchPolyLineIndex)
        {
            // Only element 0 is checked; Resolve always sets Index on both entries of an array
            // together, so element 1 holds the same value.
            Predicate<VertexInfo[]> matchMethod = (vertexInfos) => (vertexInfos[0].Index == searchPolyLineIndex);
            List<VertexInfo[]> searchedPolyLines = connectedPolyLines.FindAll(matchMethod);

            return searchedPolyLines;
        }


        /// <summary>
        /// 端点を共有する折れ線同士をつなげる。
        /// </summary>
        /// <param name="polyLines">複数の折れ線</param>
        /// <returns>等高線の折れ線</returns>
        private List<Vector3[]> Resolve(List<List<Vector3>> polyLines)
        {
            // Every polyline has two ends and every joint links two ends, so both constants are 2.
            const int polyLineNumberPerConnectionUnit = 2; // つなぎ目が一つあたりに必要な折れ線の本数
            const int connectionUnitNumberPerConnection = polyLineNumberPerConnectionUnit; // つなぎ目が一つあたりに必要なつなぎ目のセットの数

            // 折れ線情報を作る
            VertexInfo.VertexState polyLineStartPointFlag = VertexInfo.VertexState.Unassigned; // 折れ線の始点のフラグ
            // The VertexState values take local meanings here: Unassigned marks a polyline's
            // start, First its last point, and Second an end already joined or closed.
            VertexInfo.VertexState polyLineLastPointFlag = VertexInfo.VertexState.First; // 折れ線の終点のフラグ
            VertexInfo.VertexState connectedEndPointFlag = VertexInfo.VertexState.Second; // つなぎ終えた端点のフラグ
            // Entry i holds the start and end of the original polyline i; as polylines merge and
            // reverse, their Index is redirected to the surviving polyline and their State
            // swapped, so they track where that end now sits.
            List<VertexInfo[]> polyLineElements = new List<VertexInfo[]>();
            int polyLineNumber = polyLines.Count;

            for (int i = 0; i < polyLineNumber; i++)
            {
                VertexInfo[] vertexInfos = new VertexInfo[polyLineNumberPerConnectionUnit]; // 座標情報

                for (int j = 0; j < polyLineNumberPerConnectionUnit; j++)
                {
                    VertexInfo.VertexState polyLineEndPointFlag = (j == 0) ? polyLineStartPointFlag : polyLineLastPointFlag; // 0 : 始点、1 : 終点

                    vertexInfos[j] = new VertexInfo(); // 折れ線情報の初期化
                    vertexInfos[j].SetIndex(i);
                    vertexInfos[j].SetState(polyLineEndPointFlag); // 端点のフラグで初期化
                }

                // 折れ線情報をまとめた、折れ線情報が複数格納された配列を代入する
                polyLineElements.Add(vertexInfos);
            }


            // つなぎ目の基本要素を作る
            List<VertexInfo[]> connectionUnits = new List<VertexInfo[]>();

            // Every pair of polylines is compared once, with i below j.
            for (int i = 0; i < polyLineNumber; i++) // 折れ線1
            {
                for (int j = i + 1; j < polyLineNumber; j++) // 折れ線2
                {
                    List<Vector3> polyLine1 = polyLines[i];
                    List<Vector3> polyLine2 = polyLines[j];

                    for (int k = 0; k < polyLineNumberPerConnectionUnit; k++) // 折れ線1
                    {
                        for (int l = 0; l < polyLineNumberPerConnectionUnit; l++) // 折れ線2
                        {
                            // k and l select the first point (0) or the last point of each
                            // polyline.
                            int vertexIndex1 = (k == 0) ? 0 : polyLine1.Count - 1;
                            int vertexIndex2 = (l == 0) ? 0 : polyLine2.Count - 1;

                            Vector3 vertex1 = polyLine1[vertexIndex1];
                            Vector3 vertex2 = polyLine2[vertexIndex2];

                            bool isInclusion = IsNearlyMatch(vertex1, vertex2); // 折れ線の端点を包含しているかどうか
                            if (isInclusion == false) // 折れ線の端点を包含しているかどうかが偽の時
                            {
                                continue;
                            }


                            // つなぎ目の基本要素を作る
                            VertexInfo[] connectionUnitElement = new VertexInfo[connectionUnitNumberPerConnection];
                            for (int m = 0; m < connectionUnitElement.Length; m++)
                            {
                                int polyLineNumberIndex = (m == 0) ? i : j; // 折れ線番号
                                int endPointIndex = (m == 0) ? k : l; // 折れ線の端点のインデックス

                                VertexInfo.VertexState endPointFlag = (endPointIndex == 1) ? polyLineLastPointFlag : polyLineStartPointFlag; // 折れ線の端点のフラグ

                                connectionUnitElement[m] = new VertexInfo(); // つなぎ目の基本要素
                                connectionUnitElement[m].SetIndex(polyLineNumberIndex);
                                connectionUnitElement[m].SetState(endPointFlag);
                            }

                            connectionUnits.Add(connectionUnitElement);

                            // break leaves only the l loop, so each end k of polyline i records at
                            // most one match, giving at most two joints per pair; a unit stores
                            // original indices and start/last roles, resolved to the live objects
                            // later.
                            break;
                        }
                    }
                }
            }


            // つなぎ目を作る
            List<int> removePolyLineIndexList = new List<int>(); // 折れ線管理用の配列から取り除く折れ線のインデックスを管理する動的配列

            // Joints are handled in creation order; each merge changes polyLines and
            // polyLineElements, so later joints are read through those updated objects.
            foreach (VertexInfo[] connectionUnitElement in connectionUnits)
            {
                bool necessaryFlag = true;

                VertexInfo[] newConnectionUnitElements = new VertexInfo[connectionUnitNumberPerConnection]; // つなぎ目の基本要素が指す折れ線情報
                VertexInfo.VertexState[] normalizedEndPointFlags = new VertexInfo.VertexState[connectionUnitNumberPerConnection];
                for (int i = 0; i < connectionUnitNumberPerConnection; i++)
                {
                    int polyLineNumberIndex = connectionUnitElement[i].Index;
                    VertexInfo.VertexState endPointFlag = connectionUnitElement[i].State;
                    int polyLineEndPointFlagIndex = (endPointFlag == polyLineLastPointFlag) ? 1 : 0;

                    // The stored role picks slot 0 or 1 of the original polyline's entry; the
                    // State read from that object is the end's current role, which may differ
                    // after a reversal or be Second after a join.
                    newConnectionUnitElements[i] = polyLineElements[polyLineNumberIndex][polyLineEndPointFlagIndex]; // 折れ線情報の実体に置き換える
                    normalizedEndPointFlags[i] = newConnectionUnitElements[i].State;

                    // An end that is already joined or closed cannot take part in another joint.
                    if (normalizedEndPointFlags[i] != polyLineStartPointFlag && normalizedEndPointFlags[i] != polyLineLastPointFlag) // つなぎ終えた端点を含む場合
                    {
                        necessaryFlag = false;
                    }
                }

                // 同じ折れ線の同じ端点どうしならば、つながない
                bool sameEndPointFlag = true;
                sameEndPointFlag &= necessaryFlag;

                // EqualsVertex compares only Index and State, so two ends now on the same polyline
                // in the same role count as one end.
                sameEndPointFlag &= newConnectionUnitElements[0].EqualsVertex(newConnectionUnitElements[1]);

                if (sameEndPointFlag)
                {
                    necessaryFlag = false;
                }

                // 同じ折れ線の始点と終点の場合
                bool closedCurveFlag = true;
                closedCurveFlag &= necessaryFlag;

                // Both ends already lie on the same merged polyline, as when the last joint of a
                // ring links the chain's two ends; joining would close the loop, so both ends are
                // only marked Second.
                closedCurveFlag &= (newConnectionUnitElements[0].Index == newConnectionUnitElements[1].Index);

                if (closedCurveFlag) // 折れ線が閉曲線になる場合
                {
                    for (int i = 0; i < connectionUnitNumberPerConnection; i++)
                    {
                        newConnectionUnitElements[i].SetState(connectedEndPointFlag);
                    }

                    necessaryFlag = false;
                }


                // つなぎ目の作成
                if (necessaryFlag) // 配列が必要ならば
                {
                    // These are the same List objects held in polyLines, so Reverse, RemoveAt and
                    // AddRange below change polyLines directly.
                    List<Vector3>[] normalizedPolyLines = new List<Vector3>[connectionUnitNumberPerConnection]; // 折れ線
                    for (int i = 0; i < connectionUnitNumberPerConnection; i++)
                    {
                        int polyLineNumberIndex = newConnectionUnitElements[i].Index;
                        normalizedPolyLines[i] = polyLines[polyLineNumberIndex];
                    }

                    bool isSameEndPointState = normalizedEndPointFlags[0] == normalizedEndPointFlags[1];
                    if (isSameEndPointState) // 二つの端点が両方とも始点または両方とも終点の場合
                    {

                        // 向きを揃えるため片方の折れ線を反転し、その折れ線の端点のフラグ(始点と終点)を入れ替える
                        int normalizedPolyLineDirectionIndex = 1;
                        // With two starts or two ends touching, polyline 1 is reversed in place,
                        // and every entry pointing to it has start and last swapped, skipping ends
                        // marked Second; normalizedEndPointFlags keeps the old roles, which the
                        // choice below reads.
                        normalizedPolyLines[normalizedPolyLineDirectionIndex].Reverse();
                        int reversalPolyLineIndex = newConnectionUnitElements[normalizedPolyLineDirectionIndex].Index;
                        List<VertexInfo[]> connectedPolyLines = GetConnectedPolyLineElement(polyLineElements, reversalPolyLineIndex);
                        int connectedPolyLineCount = connectedPolyLines.Count;
                        for (int i = 0; i < connectedPolyLineCount; i++)
                        {
                            for (int j = 0; j < polyLineNumberPerConnectionUnit; j++)
                            {
                                VertexInfo.VertexState endPointFlag = connectedPolyLines[i][j].State;
                                if (endPointFlag == polyLineStartPointFlag || endPointFlag == polyLineLastPointFlag) // 始点または終点の場合
                                {
                                    VertexInfo.VertexState derivedFlag = (endPointFlag == polyLineStartPointFlag) ? polyLineLastPointFlag : polyLineStartPointFlag;
                                    connectedPolyLines[i][j].SetState(derivedFlag);
                                }
                            }
                        }
                    }

                    // 二つの折れ線を結合させる
                    int keptPolyLineIndex, removedPolyLineIndex;
                    // If end 0 was a last point, polyline 1 (reversed when also last) now starts
                    // at the joint and is appended to 0; if end 0 was a start, polyline 1
                    // (reversed when also a start) now ends at the joint and 0 is appended to it.
                    if (normalizedEndPointFlags[0] == polyLineLastPointFlag)
                    {
                        keptPolyLineIndex = 0;
                        removedPolyLineIndex = 1;
                    }

                    else
                    {
                        keptPolyLineIndex = 1;
                        removedPolyLineIndex = 0;
                    }

                    // The first point of the appended polyline repeats the joint point and is
                    // dropped: kept [a,b,c] and removed [c,d] give [a,b,c,d].
                    normalizedPolyLines[removedPolyLineIndex].RemoveAt(0);
                    normalizedPolyLines[keptPolyLineIndex].AddRange(normalizedPolyLines[removedPolyLineIndex]);

                    // 使用しなくなる方の折れ線情報
                    int removeLineNumber = newConnectionUnitElements[removedPolyLineIndex].Index;
                    removePolyLineIndexList.Add(removeLineNumber);
                    polyLines[removeLineNumber] = null; // 折れ線を折れ線管理用の配列から取り除く折れ線の領域にNullを代入し、なくなったことにする(インデックスをずらさない)。(これを行わない場合、ここで配列内のインデックスの並び順の情報が変えてしまい、以降も、合っていない並び順で情報を扱おうとしてしまう)

                    // つないだ端点をつなぎ終えたフラグにする
                    for (int i = 0; i < connectionUnitNumberPerConnection; i++)
                    {
                        // Both joined ends become Second, so later joints reaching them are
                        // skipped.
                        newConnectionUnitElements[i].SetState(connectedEndPointFlag);
                    }


                    // 取り除いた折れ線の折れ線情報を、残した折れ線を指すように書き換える

                    // 書き換え先の折れ線
                    int notRemovedPolyLineNumber = newConnectionUnitElements[keptPolyLineIndex].Index;

                    // 書き換える折れ線情報を検索する
                    List<VertexInfo[]> searchedPolyLines = GetConnectedPolyLineElement(polyLineElements, removeLineNumber);

                    // 折れ線情報を書き換える
                    int searchedPolyLinesCount = searchedPolyLines.Count;
                    for (int i = 0; i < searchedPolyLinesCount; i++)
                    {
                        for (int j = 0; j < polyLineNumberPerConnectionUnit; j++)
                        {
                            // Every end that pointed at the removed polyline, including ends of
                            // polylines merged into it earlier, now points at the kept one, so
                            // later joints find the merged list.
                            searchedPolyLines[i][j].SetIndex(notRemovedPolyLineNumber);
                        }
                    }
                }
            }


            // 取り除く折れ線を後ろから削除する
            removePolyLineIndexList.Sort((lineIndexA, lineIndexB) => (lineIndexB - lineIndexA));

            int removePolyLineIndexListLength = removePolyLineIndexList.Count;
            for (int i = 0; i < removePolyLineIndexListLength; i++)
            {
                // The indices are sorted in descending order, so each RemoveAt leaves the smaller
                // indices still to remove in place; this drops the null entries set during
                // merging.
                polyLines.RemoveAt(removePolyLineIndexList[i]);
            }


            // 点列をVector3にしたものの配列の動的配列に変更したものを出力する
            List<Vector3[]> outputPolyLines = new List<Vector3[]>(); // 出力用折れ線
            // What remains is the polylines never joined plus the merged results, in their
            // original relative order.
            foreach (List<Vector3> polyLine in polyLines)
            {
                Vector3[] vertices = polyLine.ToArray(); // 頂点
                outputPolyLines.Add(vertices);
            }

            return outputPolyLines;
        }


        /// <summary>
        /// 無視する等高線の長さを指定する。
        /// </summary>
        /// <param name="contourIgnoredLength">無視する等高線の長さ</param>
        public static void SetContourIgnoredLength(float contourIgnoredLength)
        {
            // The field is static, so the new length applies to all Contour instances.
            ContourIgnoredLength = contourIgnoredLength;
        }


        /// <summary>
        /// 標高を比較する。
        /// </summary>
        /// <param name="vertexA">標高を比較する格子の頂点A</param>
        /// <param name="vertexB">標高を比較する格子の頂点B</param>
        /// <returns></returns>
        private static int Compare(Vector3 vertexA, Vector3 vertexB)
        {
            // Returns -1, 0 or 1 by the sign of the y difference.
            return Math.Sign(vertexA.Y - vertexB.Y);
        }
    }
}

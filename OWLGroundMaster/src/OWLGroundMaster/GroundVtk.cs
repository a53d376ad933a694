/*
 * Loads a ground surface mesh from a space-delimited text file and answers per-element queries on
 * it. The constructor runs LoadGroundVtkFile, which matches the first word of each header line
 * against _sectionNames. A point header is followed by that many x y z rows, and a triangle or
 * polygon header by that many vertex-id rows. Points are stored divided by METER_SCALE with their
 * axes reordered. Each element is stored in Indices as its closed loop of edges, two ints per
 * edge, and the Get*Indices methods read it back by fixed offsets. Assigning Points always
 * recomputes PosMin and PosMax.
 */
using System.Collections.Generic;
using OpenTK;
using System.IO;
using ContourGeometry;

namespace OWLGroundMaster
{
    public class GroundVtk
    {
        /// <summary>
        /// Backing field for Points; it is written only through the Points setter, so the bounds
        /// stay current.
        /// </summary>
        private Vector3[] _points;  
        /// <summary>
        /// Indexed by SectionKind value: slot 0 is an empty string for None, and slots 1 to 3 hold
        /// the decoded header names for Points2, Triangles and Polygons, so its length must equal
        /// the enum's member count.
        /// </summary>
        private static string[] _sectionNames;

        #region Public

        /// <summary>
        /// File coordinates are divided by this on load and multiplied by it again in
        /// DetectIntegerLength; for example, 1500 in the file becomes 1.5.
        /// </summary>
        const float METER_SCALE = 1000f;
        const string FORMAT0 = "0.0";



        public string VtkFilePath { get; private set; }
        public Vector3[] Points
        {
            get
            {
                return _points;
            } private set {
                // The value must not be null, because CalcPositionRange reads its Length straight
                // away.
                _points = value;
                CalcPositionRange();
            }
        }
        /// <summary>
        /// Edge-pair layout: a triangle a,b,c is stored as a,b,b,c,c,a (6 ints), and a quad a,b,c,d
        /// as a,b,b,c,c,d,d,a (8 ints).
        /// </summary>
        public int[] Indices { get; private set; }
        public Vector3 PosMin { get; private set; }
        public Vector3 PosMax { get; private set; }
        /// <summary>
        /// After loading, this excludes rows dropped for negative vertex ids, so element k starts
        /// at Indices[k*6] or Indices[k*8].
        /// </summary>
        public int NumElement { get; private set; }
        /// <summary>
        /// Stays Triangle (value 0) when no element block is loaded or the polygon size is neither
        /// 3 nor 4.
        /// </summary>
        public eShape MeshShape { get; private set; }
        #endregion Public
        static GroundVtk()
        {
            // Decoded once per process; header lookups compare against these strings exactly,
            // including case.
            _sectionNames = new string[] { "", (string)StringTable.DecodeSegment64(), (string)StringTable.DecodeSegment330(), (string)StringTable.DecodeSegment366() };
        }
        internal GroundVtk(string groundVtkFilePath) { LoadGroundVtkFile(groundVtkFilePath); }
        /// <summary>
        /// Any exception (missing file, short row, bad number, reading past the end) is swallowed
        /// by the empty catch, and whatever properties were already set are kept. VtkFilePath is
        /// set only if the whole file was read; IsValid reports whether both Points and Indices
        /// exist.
        /// </summary>
        private void LoadGroundVtkFile(string groundVtkFilePath)
        {
            try
            {
                using (StreamReader sr = new StreamReader(groundVtkFilePath))
                {
                    // デリミタ
                    char[] delimiterChars = {  ' ' };

                    // 読み込み用の文字列
                    string text;

                    // Switches between reading a header line and consuming the data block that
                    // header announced; each block handler sets it back to false.
                    bool isReadValue = false;
                    SectionKind sectionType = SectionKind.None;
                    int totalPoint = 0;
                    while (!sr.EndOfStream)
                    {
                        if (!isReadValue)
                        {
                            // Headers are split on single spaces without dropping empty entries,
                            // so the count must follow the name after exactly one space; the value
                            // rows below tolerate repeated spaces.
                            text = sr.ReadLine().Trim();
                            // 空白で分割して配列に格納する
                            var words = text.Split(delimiterChars);

                            string sectionName = words[0].Trim();

                            sectionType = GetSectionType(sectionName);

                            // An unrecognized first word leaves isReadValue false, so that line is
                            // skipped and any text between sections is ignored.
                            isReadValue = (sectionType == SectionKind.None) ? false : true;

                            switch (sectionType)
                            {
                                case SectionKind.Points2:
                                    {
                                        // For example, a header whose second word is 2400 makes
                                        // the next 2400 lines point rows.
                                        totalPoint = int.Parse(words[1].Trim());
                                        break;
                                    }
                                case SectionKind.Triangles:
                                case SectionKind.Polygons:
                                    {
                                        // At this point NumElement counts rows in the file; rows
                                        // with negative ids are subtracted after the block is
                                        // read.
                                        NumElement = int.Parse(words[1].Trim());
                                        break;
                                    }
                            }

                            continue;
                        }

                        switch (sectionType)
                        {
                            case SectionKind.Points2:
                                {
                                    Vector3[] positions = new Vector3[totalPoint];

                                    for (int i = 0; i < totalPoint; i++)
                                    {
                                        text = sr.ReadLine();
                                        var words = text.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);

                                        float x = float.Parse(words[0]);
                                        float y = float.Parse(words[1]);
                                        float z = float.Parse(words[2]);

                                        // Maps file (x, y, z) to (x, z, -y), so file z becomes the
                                        // vertical Y axis used by the height functions; with the
                                        // division below, "1500 2000 300" becomes (1.5, 0.3,
                                        // -2.0).
                                        positions[i] = new Vector3(x, z, -y);
                                        positions[i] /= METER_SCALE;
                                    }

                                    // Assigning through the property computes PosMin and PosMax
                                    // once for the whole block.
                                    Points = positions;

                                    isReadValue = false;

                                    break;
                                }

                            case SectionKind.Triangles:
                            case SectionKind.Polygons:
                                {

                                    int fillNumInRow = 0;
                                    // For Polygons, fillNumInRow stays 0 until the first row is
                                    // read.
                                    if (sectionType == SectionKind.Triangles) { fillNumInRow = 3; }

                                    // Indices作成
                                    List<int> indicesBuf = new List<int>();
                                    int minusElementCount = 0; // 頂点IDにマイナスを含むので除いた要素の数

                                    for (int i = 0; i < NumElement; i++)
                                    {
                                        text = sr.ReadLine();
                                        var words = text.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);

                                        // For polygons, the vertex count is taken from the first
                                        // word of the first row only and applied to every row. In
                                        // both kinds of block, column 0 is never read as an id,
                                        // because ids start at words[1].
                                        if ((sectionType == SectionKind.Polygons) && (i == 0)) { fillNumInRow = int.Parse(words[0]); }

                                        int[] rowIndices = new int[fillNumInRow];
                                        bool isMinusValue = false;
                                        for (int j = 0; j < fillNumInRow; j++)
                                        {
                                            rowIndices[j] = int.Parse(words[j + 1]);
                                            // A negative id drops the whole row, including any ids
                                            // already parsed before it.
                                            if (rowIndices[j] < 0)
                                            {
                                                // 不具合対応 頂点IDにマイナスが含まれるデータ存在する為
                                                isMinusValue = true;
                                                break;
                                            }
                                        }

                                        if (!isMinusValue)
                                        {
                                            // Writes each edge as (vertex j, vertex j+1), wrapping
                                            // the last vertex back to vertex 0; for the row "3 7 8
                                            // 9" this appends 7,8,8,9,9,7.
                                            for (int j = 0; j < fillNumInRow; j++)
                                            {
                                                int index = j + 1;
                                                if (index >= fillNumInRow) { index = 0; }

                                                indicesBuf.Add(rowIndices[j]);
                                                indicesBuf.Add(rowIndices[index]);
                                            }
                                        }
                                        else
                                        {
                                            minusElementCount++;
                                        }
                                    }

                                    Indices = indicesBuf.ToArray();
                                    // Keeps NumElement equal to the number of elements actually
                                    // stored in Indices.
                                    NumElement -= minusElementCount;

                                    // Only sizes 3 and 4 set a shape, and the accessors below
                                    // assume one of these two layouts.
                                    if (fillNumInRow == 3) { MeshShape = eShape.Triangle; }
                                    if (fillNumInRow == 4) { MeshShape = eShape.Quad; }

                                    isReadValue = false;

                                    break;
                                }
                        }

                    }

                    this.VtkFilePath = groundVtkFilePath;
                }
            }
            catch
            {

            }
        }
        private SectionKind GetSectionType(string stype)
        {
            // Only the number of names is used; the loop index doubles as the enum value because
            // the members are numbered 0 to 3 without gaps.
            string[] names = System.Enum.GetNames(typeof(SectionKind));

            SectionKind r = SectionKind.None;
            for (int i = 0; i < names.Length; i++)
            {
                // The first matching slot from 1 upward wins; if nothing matches, the result stays
                // None.
                if (i != (int)SectionKind.None)
                {
                    if (stype == _sectionNames[i])
                    {
                        r = (SectionKind)i;
                        break;
                    }
                }
            }

            return r;
        }
        internal bool IsValid()
        {
            // Checks only that the arrays exist, not that the indices fall within Points or that
            // NumElement agrees with them.
            bool rV = true;

            rV &= (Points != null);
            rV &= (Indices != null);

            return rV;
        }
        /// <summary>
        /// Nothing is checked: indices must already be in the edge-pair layout, with numElement
        /// matching it; assigning Points recomputes the bounds.
        /// </summary>
        internal void SetMesh(eShape shape, Vector3[] positions, int[] indices, int numElement)
        {
            MeshShape = shape;
            Points = positions;
            Indices = indices;
            NumElement = numElement;
        }

        internal void SetPoints(Vector3[] pos)
        {
            Points = pos;
        }
        private void CalcPositionRange()
        {
            // Starting from the extreme float values means an empty point array leaves PosMin
            // above PosMax.
            Vector3 posMin = new Vector3(float.MaxValue);
            Vector3 posMax = new Vector3(float.MinValue);

            for (int i = 0, pointCount = Points.Length; i < pointCount; i++)
            {
                Vector3 p = Points[i];
                if (p.X < posMin.X) { posMin.X = p.X; }
                if (p.X > posMax.X) { posMax.X = p.X; }

                if (p.Y < posMin.Y) { posMin.Y = p.Y; }
                if (p.Y > posMax.Y) { posMax.Y = p.Y; }

                if (p.Z < posMin.Z) { posMin.Z = p.Z; }
                if (p.Z > posMax.Z) { posMax.Z = p.Z; }
            }

            PosMin = posMin;
            PosMax = posMax;
        }



        /// <summary>
        /// Returns three ids for a triangle mesh and four for a quad mesh; here elementIndex counts
        /// elements, not triangles.
        /// </summary>
        internal int[] GetElementIndices(int elementIndex)
        {
            int[] rV = null;

            if (MeshShape == eShape.Triangle) { rV = GetTriangleIndices(elementIndex); }
            if (MeshShape == eShape.Quad) { rV = GetQuadIndices(elementIndex); }

            return rV;
        }
        internal int[] GetTriangleIndices(int elementIndex)
        {
            int[] rV = new int[3];

            // Element k reads offsets 6k, 6k+1 and 6k+3, the first vertex of each of its three
            // edge pairs, which gives a, b and c.
            if (MeshShape == eShape.Triangle)
            {
                rV[0] = Indices[elementIndex * 6];
                rV[1] = Indices[elementIndex * 6 + 1];
                rV[2] = Indices[elementIndex * 6 + 3];
            }

            // Here elementIndex counts triangles, two per quad: an even index gives a,b,c and an
            // odd one gives c,d,a, splitting the quad along its a–c diagonal. For example, index 5
            // is quad 2's second triangle, read from offsets 19, 21 and 16.
            if (MeshShape == eShape.Quad)
            {
                int quadIndex = elementIndex / 2;
                int triangleInQuad = elementIndex % 2;

                if (triangleInQuad == 0)
                {
                    rV[0] = Indices[quadIndex * 8];
                    rV[1] = Indices[quadIndex * 8 + 1];
                    rV[2] = Indices[quadIndex * 8 + 3];
                }

                if (triangleInQuad == 1)
                {
                    rV[0] = Indices[quadIndex * 8 + 3];
                    rV[1] = Indices[quadIndex * 8 + 5];
                    rV[2] = Indices[quadIndex * 8];
                }

            }

            return rV;
        }
        /// <summary>
        /// Offsets 8k, 8k+1, 8k+3 and 8k+5 give a, b, c and d. For a triangle mesh the array is
        /// returned as four zeros, because only the quad branch fills it.
        /// </summary>
        internal int[] GetQuadIndices(int elementIndex)
        {
            int[] rV = new int[4];

            if (MeshShape == eShape.Quad)
            {
                rV[0] = Indices[elementIndex * 8];
                rV[1] = Indices[elementIndex * 8 + 1];
                rV[2] = Indices[elementIndex * 8 + 3];
                rV[3] = Indices[elementIndex * 8 + 5];
            }

            return rV;
        }
        /// <summary>
        /// Returns three vertices for a triangle mesh and four for a quad mesh.
        /// </summary>
        public Vector3[] GetGroundElementVertex(int elementIndex)
        {
            Vector3[] rV = null;

            if (MeshShape == eShape.Triangle) { rV = GetTriangleVertices(elementIndex); }
            if (MeshShape == eShape.Quad) { rV = GetQuadVertices(elementIndex); }

            return rV;
        }
        /// <summary>
        /// elementIndex has the same meaning as in GetTriangleIndices, so for quad meshes it is a
        /// triangle number, not a quad number.
        /// </summary>
        internal Vector3[] GetTriangleVertices(int elementIndex)
        {
            int[] indexes = GetTriangleIndices(elementIndex);
            Vector3[] rV = new Vector3[indexes.Length];

            for (int i = 0; i < rV.Length; i++)
            {
                int tempIndex = indexes[i];
                rV[i] = Points[tempIndex];
            }

            return rV;
        }
        internal Vector3[] GetQuadVertices(int elementIndex)
        {
            int[] indexes = GetQuadIndices(elementIndex);
            Vector3[] rV = new Vector3[indexes.Length];

            for (int i = 0; i < rV.Length; i++)
            {
                int tempIndex = indexes[i];
                rV[i] = Points[tempIndex];
            }

            return rV;
        }
        /// <summary>
        /// Quads count as two triangles each, matching GetTriangleIndices' numbering, so indices 0
        /// to count−1 cover every triangle; for example, 100 quads give 200.
        /// </summary>
        internal int GetTriangleCount()
        {
            int count = NumElement;
            int rV = 0;

            if (MeshShape == eShape.Triangle) { rV = count; }
            if (MeshShape == eShape.Quad) { rV = count * 2; }

            return rV;
        }
        /// <summary>
        /// Returns the number of characters needed for the largest-magnitude coordinate scaled back
        /// to file units: the digits of its integer part, plus the length of a decoded segment
        /// minus one, plus one for a minus sign. For example, a minimum of −2.5 becomes −2500,
        /// which has 4 digits, and the sign adds 1.
        /// </summary>
        private int DetectIntegerLength()
        {
            int rV = -1;

            //位置の最小最大をもとめる
            float minValue = float.MaxValue;
            if (PosMin.X < minValue) { minValue = PosMin.X; }
            if (PosMin.Y < minValue) { minValue = PosMin.Y; }
            if (PosMin.Z < minValue) { minValue = PosMin.Z; }

            float maxValue = float.MinValue;
            if (PosMax.X > maxValue) { maxValue = PosMax.X; }
            if (PosMax.Y > maxValue) { maxValue = PosMax.Y; }
            if (PosMax.Z > maxValue) { maxValue = PosMax.Z; }

            float[] minMaxValues = { minValue, maxValue };

            for (int i = 0; i < minMaxValues.Length; i++)
            {
                minMaxValues[i] *= METER_SCALE;
                int x = (int)System.Math.Abs(minMaxValues[i]);
                // Zero is given one digit directly, because Log10(0) is negative infinity.
                int digit = (x == 0) ? 1 : (int)System.Math.Log10(x) + 1;

                digit += ((string)StringTable.DecodeSegment360()).Length - 1;

                if (minMaxValues[i] < 0) { digit++; }

                if (digit > rV) { rV = digit; }
            }

            return rV;
        }
        private int DetectDecimalLength()
        {
            // The result is at least 8 and grows only with the digit count of the point count; for
            // example, 123456789 points give 9.
            int rV = 8;

            int pointCount = Points.Length;
            int dLength = (pointCount == 0) ? 1 : (int)System.Math.Log10(pointCount) + 1;
            if (dLength > rV) { rV = dLength; }

            return rV;
        }
        /// <summary>
        /// Values must stay 0 to 3 in this order, because they index _sectionNames.
        /// </summary>
        enum SectionKind
        {
            None = 0,
            Points2,
            Triangles,
            Polygons
        }

        /// <summary>
        /// Triangle is 0, so it is also the default value of MeshShape.
        /// </summary>
        public enum eShape
        {
            Triangle = 0,
            Quad
        }
    }
}

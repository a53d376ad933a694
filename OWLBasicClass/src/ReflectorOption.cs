/*
 * Plain property bag for one reflector: seven boolean marks plus Confirmed, a JyushCode and a
 * comment, with no methods and no rule linking the values.
 */
namespace OWLBasicClass
{
	/// <summary>
	/// リフレクターに対する特記事項オプション
	/// </summary>
   public class ReflectorOption
    {
        /// <summary>
        /// Each flag starts false, and nothing here stops several of them, such as Delete and
        /// Normal, from being true at once.
        /// </summary>
        private bool kanbatu;
        /// <summary>
        /// 間伐
        /// </summary>
        public bool Kanbatu
        {
            get { return kanbatu; }
            set { kanbatu = value; }
        }

        private bool pending;
        /// <summary>
        /// 保留
        /// </summary>
        public bool Pending
        {
            get { return pending; }
            set { pending = value; }
        }

        private bool kyokai;
        /// <summary>
        /// 境界
        /// </summary>
        public bool Kyokai
        {
            get { return kyokai; }
            set { kyokai = value; }
        }

        private bool delete;
        /// <summary>
        /// 削除
        /// </summary>
        public bool Delete
        {
            get { return delete; }
            set { delete = value; }
        }

        private bool normal;
        /// <summary>
        /// 通常
        /// </summary>
        public bool Normal
        {
            get { return normal; }
            set { normal = value; }
        }

        private bool koson;
        /// <summary>
        /// 枯損
        /// </summary>
        public bool Koson
        {
            get { return koson; }
            set { koson = value; }
        }

		/// <summary>
		/// 病虫害
		/// </summary>
        private bool byochugai;
        public bool Byochugai
        {
            get { return byochugai; }
            set { byochugai = value; }
        }

        /// <summary>
        /// Has no initializer, so Comment is null until set, unlike the empty-string defaults in
        /// the other classes.
        /// </summary>
        private string comment;

        /// <summary>
        /// Starts at -1 rather than 0.
        /// </summary>
        private int jyushCode = -1;

        public int JyushCode
        {
            get { return jyushCode; }
            set { jyushCode = value; }
        }

		/// <summary>
		/// コメント
		/// </summary>
        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        /// <summary>
		/// 確認済みフラグ
		/// </summary>
		private bool confirmed;
		/// <summary>
		/// Also starts false and is independent of the other flags.
		/// </summary>
		public bool Confirmed 
		{ 
			get { return this.confirmed; }
			set { this.confirmed = value; }
		}
    }
}

    /// <summary>
    /// Holds one goods row, where most numbers (Price, Exp, ItemMax, BuyMax, Quality) stay strings
    /// while BuildMax is an int and isgood a bool. getname and getcontent choose Chinese first,
    /// then English, by Statics.isCN and isEN, giving an empty string otherwise.
    /// </summary>
    public class GoodsDefBean
    {
		public int ID;
		public string Name;
		public string BaseData;
		public string Price;
		public string Exp;
		public string ItemMax;
		public string BuyMax;
		public string Quality;
		public bool isgood;
		public string goodstype;
		public string img;
		public string content;
		public int BuildMax;
		public string contenten;
		public string Nameen;

        /// <summary>
        /// Gives an empty string when the language is neither Chinese nor English.
        /// </summary>
        public string getcontent()
        {
			if(Statics.isCN()){
				return content;
			}else if(Statics.isEN()){
				return contenten;
			}
			return string.Empty;
        }

        public string getname()
        {
			if(Statics.isCN()){
				return Name;
			}else if(Statics.isEN()){
				return Nameen;
			}
			return string.Empty;
        }
    }

    /// <summary>
    /// Holds one event row: its effects as integer amounts, goods as text, and Chinese and English
    /// name and content. getname and getcontent check Statics.isCN first, then Statics.isEN, so
    /// Chinese wins if both hold. Any other language gives an empty string rather than null.
    /// </summary>
    public class EventInfoBean
    {
		public int id;
		public string name;
		public string content;
		public string img;
		public int shipexp;
		public int morale;
		public int hero;
		public int hurt;
		public int food;
		public int subwater;
		public int gold;
		public string goods;
		public int cup;
		public int buffid;
		public string nameen;
		public string contenten;

        /// <summary>
        /// Gives an empty string when the language is neither Chinese nor English.
        /// </summary>
        public string getname()
        {
			if(Statics.isCN()){
				return name;
			}else if(Statics.isEN()){
				return nameen;
			}
			return string.Empty;
        }

        public string getcontent()
        {
			if(Statics.isCN()){
				return content;
			}else if(Statics.isEN()){
				return contenten;
			}
			return string.Empty;
        }
    }

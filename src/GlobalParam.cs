using System;

namespace valdeLix
{
	/// <summary>
	/// GlobalParam 全局参数类
	/// </summary>
	public class GlobalParam
	{
		/// <summary>
		/// 功能块输入/输出节点区域（框）宽度
		/// </summary>
		public const int nodeWidth = 8;

		/// <summary>
		/// 功能块输入/输出节点区域（框）高度
		/// </summary>
		public const int nodeHeight = 8;
		
		/// <summary>
		/// 功能块与其左右边界的相对偏移
		/// </summary>
		public const int OffsetToLeftRightBorder = 5;
        
		/// <summary>
		/// 功能块与其上下边界的相对偏移
		/// </summary>
		public const int OffsetToTopBottomBorder = 15;
        
		/// <summary>
		/// 输入/输入节点与功能块框的距离
		/// </summary>
		public const int nodeDistance = 8;
        
		/// <summary>
		/// 节点区域内部文本与节点边界的偏移
		/// </summary>
		public const int textOffsetToNode = 1;
        
		/// <summary>
		/// 输入/输出节点区域（框）与输出线的偏移
		/// </summary>
		public const int OffsetNodeToLine = 5;

        /// <summary>
        /// 功能块的宽度
        /// </summary>
		public const int FBWidth = 100;

        ///<summary>
        /// 功能块的最大宽度
        ///</summary>
        public const int MaxFBWidth = 180;

        ///<summary>
        /// 功能块的最小宽度
        ///</summary>
        public const int MinFBWidth = 50;

        ///<summary>
        /// 点对线的偏移
        ///</summary>
		public const float PointToLine = 10;

        /// <summary>
        ///点对节点的偏移
        /// </summary>
		public const int PointOffsetToNode = 50;
        
		///<summary>
        /// 点对有向线的偏移
        ///</summary>
		public const int offBorder = 15;

        /// <summary>
        ///  功能块的执行顺序
        /// </summary>
        public static int order;

        /// <summary>
        /// DrawObject类型,类型标识符
        /// </summary>
        public enum ObjectType
        {
            FunctionBlock,
            Connection,
            ShapeRectangle,
            ShapeEllipse,
            ShapeLine,
            ShapeText
        }

        ///<summary>
        /// FBObject类型，功能块类型标识符
        ///</summary>
        public enum FBType
        {
            /// <summary>
            /// The Draw methods print ToString() of these names as the block type label, so
            /// renaming a member changes what users see.
            /// </summary>
            ACT, 
            AND,
            NOT,
            CND,
            CMP,
            OR,
            DC,
            RS,
            SR,
            TP,
            BFI,
            BFO,
            PEG,
            NEG,
            TON,
            TOF,
            AI,
            AO,
            DI,
            DO,
            MAI,
            MAO,
            MDI,
            MDO,
            DI_IN,
            DO_OUT,
            AI_IN,
            AO_OUT,
            PI,
            CALC,
            PID,
            XFR,
            ADD,
            SUB,
            MUL,
            DIV,
            ABS,
            SQR,
            SIN,
            COS,
            TAN,
            COT,
            POW,
            LOG,
            COUNTER,
            TIMER,
            COMPOSITE,
            GPC,   //广义预测控制
            MPC,   //模型预测控制
            FUZZY, //模糊控制
            NNET,   //神经网络 
            SHAPE_RECTANGLE, //Shape矩形
            SHAPE_LINE, //Shape直线
            POINTER //指针
        }

       ///<summary>
       /// 功能块运行模式
       ///</summary>
        public enum RunMode
        {
            EDIT,    //编辑运行模式
            ONLINE,  //在线运行模式
            DEBUG    //单步调试模式
        }

        ///<summary>
        /// 功能块变量类型
        ///</summary>
        public enum ValueType
        {
            DIGITAL,    //数字量类型
            DIGITAL_WITH_STATUS, //带状态的数字量类型
            INT,         //整型
            INT_WITH_STATUS,  //带状态的整型
            DOUBLE,      //双精度浮点型
            DOUBLE_WITH_STATUS, //带状态的双精度浮点型
            STRING       //字符串型
        }
        public enum IO_Type
        {
            INPUT,
            OUTPUT
        }
	}
}

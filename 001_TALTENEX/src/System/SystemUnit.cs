/*
 * Wraps one of two fixed app units; ID is the enum's underlying number, e.g. Units.DriblrApp gives
 * 14 and FodboldApp gives 2.
 */
namespace System
{
	public class SystemUnit
    {
        #region Public enums

        public enum Units
        {
            FodboldApp = 2,
            DriblrApp = 14
        }

        #endregion

        #region Public properties

        public Units Unit { get; private set; }

        public int ID => (int) this.Unit;

        #endregion

        #region Constructors

        public SystemUnit(Units unit)
        {
            this.Unit = unit;
        }

        #endregion
    }
}

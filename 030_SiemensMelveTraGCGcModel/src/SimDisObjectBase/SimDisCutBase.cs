/*
 * Serves as the base for a temperature cut: From, To and Average temperatures plus a flag that
 * says whether the average should still be computed. CalcAvgTemp derives the average from
 * whichever bounds are set, counting RT_NONE and RT_MAX as unset. FromTempLTToTemp is the shared
 * rule that derived cuts register to require From below To.
 */
namespace Siemens.MelveTra.GC.GcModel.SimDisObjectBase
{
    using System;
    using Siemens.MelveTra.GC.CommonUtilities;
    using Csla;
    using Csla.Validation;
    using System.Linq;

    [Serializable()]
    public abstract class SimDisCutBase<T> : SimDisObjectBase<T> where T : SimDisCutBase<T>
    {

        #region public properties

        /// <summary>
        /// "From" temp. property
        /// </summary>
        protected static PropertyInfo<double> FromTempProperty = RegisterProperty<double>(new PropertyInfo<double>("FromTemp", "FromTemp", Constants.RT_NONE));
        /// <summary>
        ///  From temprature 
        /// </summary>
        public double FromTemp
        {
            get { return this.GetProperty<double>(FromTempProperty); }
            set { this.SetProperty<double>(FromTempProperty, value); }
        }


        /// <summary>
        /// "To" temp. property.
        /// </summary>
        protected static PropertyInfo<double> ToTempProperty = RegisterProperty<double>(new PropertyInfo<double>("ToTemp", "ToTemp", Constants.RT_NONE));
        /// <summary>
        /// To temprature 
        /// </summary>
        public double ToTemp
        {
            get { return this.GetProperty<double>(ToTempProperty); }
            set { this.SetProperty<double>(ToTempProperty, value); }
        }
        /// <summary>
        /// "Calc Avg. temp." property.
        /// </summary>
        protected static PropertyInfo<bool> CalcAvgTempProperty = RegisterProperty<bool>(new PropertyInfo<bool>("CalcAvgTemp", "CalcAvgTemp", true));
        /// <summary>
        /// Calc Avg temprature 
        /// </summary>
        public bool IsCalcAvgTemp
        {
            get { return this.GetProperty<bool>(CalcAvgTempProperty); }
            set { this.SetProperty<bool>(CalcAvgTempProperty, value); }
        }

        /// <summary>
        /// "Avg. temp." property
        /// </summary>
        protected static PropertyInfo<double> AvgTempProperty = RegisterProperty<double>(new PropertyInfo<double>("AvgTemp", "AvgTemp", Constants.RT_NONE));
        /// <summary>
        /// Average temprature 
        /// </summary>
        public double AvgTemp
        {
            get { return this.GetProperty<double>(AvgTempProperty); }
            set { this.SetProperty<double>(AvgTempProperty, value); }
        }
        #endregion Properties

        #region private methods
        /// <summary>
        /// Calculate avg temp.
        /// </summary>
        internal void CalcAvgTemp()
        {
            // Once the flag is cleared, here or by a caller such as SetAvgTemp, the stored AvgTemp
            // is kept unchanged.
            if (this.IsCalcAvgTemp == false)
                return;

            // A bound counts as set only when it is neither RT_NONE nor RT_MAX, compared with
            // MathEx.DoubleCompare rather than ==.
            bool bFromExist = (MathEx.DoubleCompare(this.FromTemp, Constants.RT_NONE) != 0) &&
                              (MathEx.DoubleCompare(this.FromTemp, Constants.RT_MAX) != 0);
            bool bToExist = (MathEx.DoubleCompare(this.ToTemp, Constants.RT_NONE) != 0) &&
                            (MathEx.DoubleCompare(this.ToTemp, Constants.RT_MAX) != 0);

            // When a bound is missing, the flag is cleared, so the one-sided or RT_NONE result
            // chosen below stays fixed and later calls return early.
            if (!(bFromExist && bToExist))
            {
                this.IsCalcAvgTemp = false;
            }

            // Only From is set, so the average is FromTemp.
            if (bFromExist && !bToExist)
            {
                this.AvgTemp = this.FromTemp;
                return;
            }
            else if (!bFromExist)
            {
                if (bToExist)
                {
                    this.AvgTemp = this.ToTemp;
                    return;
                }
            }
            if (!bFromExist && !bToExist)
            {
                this.AvgTemp = Constants.RT_NONE;
                return;
            }

            // Both bounds are set, so the average is the midpoint, e.g. From 100 and To 200 give
            // 150; the flag stays on, so later calls recompute it.
            this.AvgTemp = (this.FromTemp + this.ToTemp) / 2;
            return;
        }

        #endregion Methods

        #region Business rules

        /// <summary>
        /// Business Rule for to and from temprature properties
        /// </summary>
        protected static bool FromTempLTToTemp<T1>(T1 target, RuleArgs e) where T1 : SimDisCutBase<T1>
        {
            // Passes only when From compares strictly lower than To, so equal bounds fail.
            bool pass = MathEx.DoubleCompare(target.ReadProperty<double>(FromTempProperty), target.ReadProperty<double>(ToTempProperty)) < 0;

            if (!pass)
                e.Description = "\"From Temp.\" must be less than \"To Temp.\"";
            return pass;
        }
        #endregion Business rules
    }
}

/*
 * Holds one plan record as twelve private fields, each reached through a pair of same-named
 * methods: the overload with no argument returns the field and the overload with one argument
 * overwrites it. The methods do no checking or conversion, so whatever a caller stores, including
 * a null string, is what a later read returns. The class is marked Serializable, so these private
 * fields are what gets serialized.
 */
using System;

namespace PrivoVex.Base
{
    [Serializable]
    public sealed class FreePlanDetails
    {
        private string _PlanHeader;

        private string _PlanName;

        private string _PlanKey;

        private DateTime _PlanExpiry;

        private string _PlanUrl;

        private string _PlanTrialUrl;

        private DateTime _PlanFromDate;

        private int _PlanDays;

        private string _PlanText;

        private bool _IsTrial;

        private bool _IsPlanChecked;

        private short _PlanErrorCode;

        /// <summary>
        /// Accessor names do not follow the field names: Code() pairs with _PlanHeader, Token()
        /// with _PlanName and Hash() with _PlanKey, so trace a value by its field rather than by
        /// the method name.
        /// </summary>
        public string Code()
        {
            string result = this._PlanHeader;
            return result;
        }

        public void Code(string value)
        {
            this._PlanHeader = value;
        }

        public string Token()
        {
            string result = this._PlanName;
            return result;
        }

        public void Token(string value)
        {
            this._PlanName = value;
        }

        public string Hash()
        {
            string result = this._PlanKey;
            return result;
        }

        public void Hash(string value)
        {
            this._PlanKey = value;
        }

        /// <summary>
        /// CreatedAt() and its setter store _PlanExpiry, while ExpiresAt() further down stores
        /// _PlanFromDate; both DateTime fields read as DateTime.MinValue until set.
        /// </summary>
        public DateTime CreatedAt()
        {
            DateTime result = this._PlanExpiry;
            return result;
        }

        public void CreatedAt(DateTime value)
        {
            this._PlanExpiry = value;
        }

        /// <summary>
        /// Key() carries _PlanUrl and Secret() below carries _PlanTrialUrl.
        /// </summary>
        public string Key()
        {
            string result = this._PlanUrl;
            return result;
        }

        public void Key(string value)
        {
            this._PlanUrl = value;
        }

        public string Secret()
        {
            string result = this._PlanTrialUrl;
            return result;
        }

        public void Secret(string value)
        {
            this._PlanTrialUrl = value;
        }

        public DateTime ExpiresAt()
        {
            DateTime result = this._PlanFromDate;
            return result;
        }

        public void ExpiresAt(DateTime value)
        {
            this._PlanFromDate = value;
        }

        public int Count()
        {
            int result = this._PlanDays;
            return result;
        }

        public void Count(int value)
        {
            this._PlanDays = value;
        }

        public string Label()
        {
            string result = this._PlanText;
            return result;
        }

        public void Label(string value)
        {
            this._PlanText = value;
        }

        /// <summary>
        /// IsActive() is backed by _IsTrial and IsEnabled() by _IsPlanChecked; both read false on a
        /// new instance.
        /// </summary>
        public bool IsActive()
        {
            bool result = this._IsTrial;
            return result;
        }

        public void IsActive(bool value)
        {
            this._IsTrial = value;
        }

        public bool IsEnabled()
        {
            bool result = this._IsPlanChecked;
            return result;
        }

        public void IsEnabled(bool value)
        {
            this._IsPlanChecked = value;
        }

        /// <summary>
        /// Flags() holds _PlanErrorCode, a short that reads 0 until a value is stored.
        /// </summary>
        public short Flags()
        {
            short result = this._PlanErrorCode;
            return result;
        }

        public void Flags(short value)
        {
            this._PlanErrorCode = value;
        }
    }
}

/*
 * Keeps registration and install state, mostly through plain get/set method pairs, with a few
 * getters that derive their answer. IsRegistered() and IsExpired() read RegStatus();
 * DaysInstalled(), DaysRegistered() and DaysRemaining() compute day counts from the stored dates
 * when those dates are set, and otherwise return the last stored value; ValidUntil() adds
 * ExtraDays() to RegisteredAt(). Set the dates, license length and status before reading the
 * derived values.
 */
using System;

namespace PrivoVex.Base
{
	[Serializable]
	public sealed class RegDetails
	{
		public DateTime LastCheckedAt()
		{
			DateTime result = this._InstallDate;
			return result;
		}

		public void LastCheckedAt(DateTime value)
		{
			this._InstallDate = value;
		}

		public eRegStats RegStatus()
		{
			eRegStats result = this._RegStatus;
			return result;
		}

		public void RegStatus(eRegStats value)
		{
			this._RegStatus = value;
		}

		/// <summary>
		/// Derived only from RegStatus() being Registered, so changing what this returns means
		/// setting RegStatus().
		/// </summary>
		public bool IsRegistered()
		{
			bool result = this.RegStatus() == eRegStats.Registered;
			return result;
		}

		public void IsRegistered(bool value)
		{
			this._IsRegistered = value;
		}

		/// <summary>
		/// True for either SubscriptionExpired or TrialExpired; like IsRegistered(), it depends
		/// only on RegStatus().
		/// </summary>
		public bool IsExpired()
		{
			bool result = this.RegStatus() == eRegStats.SubscriptionExpired || this.RegStatus() == eRegStats.TrialExpired;
			return result;
		}

		public void IsExpired(bool value)
		{
			this._IsExprired = value;
		}

		/// <summary>
		/// Computed lazily: only when the cached value is 0 and an install date is set does it
		/// count whole calendar days from InstalledAt() to LastCheckedAt(), ignoring time of day.
		/// An install three days before the last check gives 3. A computed 0 is not treated as
		/// cached and is recomputed on the next call.
		/// </summary>
		public int DaysInstalled()
		{
			bool flag = this._DaysInstalled == 0 && this.InstalledAt() != DateTime.MinValue;
			if (flag)
			{
				this._DaysInstalled = Convert.ToInt32(this.LastCheckedAt().Date.Subtract(this.InstalledAt().Date).Days);
			}
			int result = this._DaysInstalled;
			return result;
		}

		public void DaysInstalled(int value)
		{
			this._DaysInstalled = value;
		}

		/// <summary>
		/// Recomputed on every call while Registered with a registration date, counting calendar
		/// days from RegisteredAt() to today's local date via DateTime.Now; in any other state it
		/// returns the last stored value.
		/// </summary>
		public int DaysRegistered()
		{
			bool flag = this.RegStatus() == eRegStats.Registered && this.RegisteredAt() != DateTime.MinValue;
			if (flag)
			{
				this._DaysRegistered = Convert.ToInt32(DateTime.Now.Date.Subtract(this.RegisteredAt().Date).TotalDays);
			}
			int result = this._DaysRegistered;
			return result;
		}

		public void DaysRegistered(int value)
		{
			this._DaysRegistered = value;
		}

		/// <summary>
		/// License length minus days elapsed from registration to the last check: with ExtraDays()
		/// of 365 and a check 30 days after RegisteredAt(), the result is 335. It goes negative
		/// once the check passes the license length.
		/// </summary>
		public int DaysRemaining()
		{
			bool flag = this.RegStatus() == eRegStats.Registered && this.RegisteredAt() != DateTime.MinValue;
			if (flag)
			{
				this._DaysRemaining = this.ExtraDays() - Convert.ToInt32(this.LastCheckedAt().Date.Subtract(this.RegisteredAt().Date).TotalDays);
			}
			int result = this._DaysRemaining;
			return result;
		}

		public void DaysRemaining(int value)
		{
			this._DaysRemaining = value;
		}

		public DateTime RegisteredAt()
		{
			DateTime result = this._RegistrationDate;
			return result;
		}

		public void RegisteredAt(DateTime value)
		{
			this._RegistrationDate = value;
		}

		public DateTime InstalledAt()
		{
			DateTime result = this._InstallationDate;
			return result;
		}

		public void InstalledAt(DateTime value)
		{
			this._InstallationDate = value;
		}

		public int ExtraDays()
		{
			return this._LicenseDays;
		}

		public void ExtraDays(int value)
		{
			this._LicenseDays = value;
		}

		/// <summary>
		/// Keeps the registration time of day; registering with 30 extra days yields a moment
		/// exactly 30 days later.
		/// </summary>
		public DateTime ValidUntil()
		{
			DateTime dateTime = this.RegisteredAt();
			DateTime result = dateTime.AddDays(this.ExtraDays());
			return result;
		}

		public DateTime? TrialEndDate()
		{
			return this._RegExist;
		}

		public void TrialEndDate(DateTime? value)
		{
			this._RegExist = value;
		}

		public string LicenseKey()
		{
			return this._DesktopInstance;
		}

		public void LicenseKey(string value)
		{
			this._DesktopInstance = value;
		}

		public int RetryCount()
		{
			return this._ProgramFeatures;
		}

		public void RetryCount(int value)
		{
			this._ProgramFeatures = value;
		}

		public bool IsOffline()
		{
			return this._IsFreePlan;
		}

		public void IsOffline(bool value)
		{
			this._IsFreePlan = value;
		}

		public string UserName()
		{
			return this._UserName;
		}

		public void UserName(string value)
		{
			this._UserName = value;
		}

		public string Email()
		{
			return this._DesktopVersion;
		}

		public void Email(string value)
		{
			this._DesktopVersion = value;
		}

		public string CompanyName()
		{
			return this._DesktopShortName;
		}

		public void CompanyName(string value)
		{
			this._DesktopShortName = value;
		}

		public string Country()
		{
			return this._EnginePath;
		}

		public void Country(string value)
		{
			this._EnginePath = value;
		}

		public string Language()
		{
			return this._Language;
		}

		public void Language(string value)
		{
			this._Language = value;
		}

		public string Region()
		{
			return this._Region;
		}

		public void Region(string value)
		{
			this._Region = value;
		}

		public DateTime LastUpdated()
		{
			return this._NextLeaseTime;
		}

		public void LastUpdated(DateTime value)
		{
			this._NextLeaseTime = value;
		}

		private DateTime _InstallDate;

		/// <summary>
		/// A new instance starts as Trial, so IsRegistered() and IsExpired() both read false until
		/// RegStatus() is set.
		/// </summary>
		private eRegStats _RegStatus = eRegStats.Trial;

		private bool _IsRegistered = false;

		private bool _IsExprired = false;

		private int _DaysInstalled = 0;

		private int _DaysRegistered = 0;

		private int _DaysRemaining = 0;

		private DateTime _RegistrationDate;

		private DateTime _InstallationDate;

		private int _LicenseDays;

		private DateTime? _RegExist = null;

		private string _DesktopInstance;

		private int _ProgramFeatures;

		private bool _IsFreePlan;

		private string _UserName;

		private string _DesktopVersion;

		private string _DesktopShortName;

		private string _EnginePath;

		private string _Language;

		private string _Region;

		private DateTime _NextLeaseTime;
	}
}

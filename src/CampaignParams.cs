/// <summary>
/// The campaign parameters of a parameter file. Each name pairs a no-argument getter with a
/// one-argument setter; the int setters bmf, bmg and bmh hold showpriceplan, hdinstpg and
/// hdunistpg, which cid, cie and cif read back.
/// </summary>
public sealed class CampaignParams
{
	private string _UtmSource;

	private string _UtmCampaign;

	private string _UtmPubId;

	private string _UtmMedium;

	private string _At;

	private string _Ctx;

	private string _Plt;

	private string _Va;

	private string _LpId;

	private string _BtnId;

	private string _Vb;

	private string _Vc;

	private string _ReferUrl;

	private string _Pixel;

	private string _UtmContext;

	private string _Uidn;

	private string _PxlSource;

	private string _Os;

	private string _MsClkId;

	private string _GClId;

	private string _FbClId;

	private int _ShowPricePlan;

	private int _HdInstPg;

	private int _HdUnistPg;

	/// <summary>
	/// utm_source
	/// </summary>
	public string bme()
	{
		return this._UtmSource;
	}

	public void bme(string value)
	{
		this._UtmSource = value;
	}

	/// <summary>
	/// utm_campaign
	/// </summary>
	public string bmf()
	{
		return this._UtmCampaign;
	}

	public void bmf(string value)
	{
		this._UtmCampaign = value;
	}

	/// <summary>
	/// utm_pubid
	/// </summary>
	public string bmg()
	{
		return this._UtmPubId;
	}

	public void bmg(string value)
	{
		this._UtmPubId = value;
	}

	/// <summary>
	/// utm_medium
	/// </summary>
	public string bmh()
	{
		return this._UtmMedium;
	}

	public void bmh(string value)
	{
		this._UtmMedium = value;
	}

	/// <summary>
	/// at
	/// </summary>
	public string bmi()
	{
		return this._At;
	}

	public void bmi(string value)
	{
		this._At = value;
	}

	/// <summary>
	/// ctx
	/// </summary>
	public string bmj()
	{
		return this._Ctx;
	}

	public void bmj(string value)
	{
		this._Ctx = value;
	}

	/// <summary>
	/// plt
	/// </summary>
	public string bmk()
	{
		return this._Plt;
	}

	public void bmk(string value)
	{
		this._Plt = value;
	}

	/// <summary>
	/// va
	/// </summary>
	public string bml()
	{
		return this._Va;
	}

	public void bml(string value)
	{
		this._Va = value;
	}

	/// <summary>
	/// lpid
	/// </summary>
	public string bmm()
	{
		return this._LpId;
	}

	public void bmm(string value)
	{
		this._LpId = value;
	}

	/// <summary>
	/// btnid
	/// </summary>
	public string bmn()
	{
		return this._BtnId;
	}

	public void bmn(string value)
	{
		this._BtnId = value;
	}

	/// <summary>
	/// vb
	/// </summary>
	public string bmo()
	{
		return this._Vb;
	}

	public void bmo(string value)
	{
		this._Vb = value;
	}

	/// <summary>
	/// vc
	/// </summary>
	public string bmp()
	{
		return this._Vc;
	}

	public void bmp(string value)
	{
		this._Vc = value;
	}

	/// <summary>
	/// referurl
	/// </summary>
	public string bmq()
	{
		return this._ReferUrl;
	}

	public void bmq(string value)
	{
		this._ReferUrl = value;
	}

	/// <summary>
	/// p
	/// </summary>
	public string bmr()
	{
		return this._Pixel;
	}

	public void bmr(string value)
	{
		this._Pixel = value;
	}

	/// <summary>
	/// utm_context
	/// </summary>
	public string bms()
	{
		return this._UtmContext;
	}

	public void bms(string value)
	{
		this._UtmContext = value;
	}

	/// <summary>
	/// uidn
	/// </summary>
	public string bmt()
	{
		return this._Uidn;
	}

	public void bmt(string value)
	{
		this._Uidn = value;
	}

	/// <summary>
	/// pxlsource
	/// </summary>
	public string bmu()
	{
		return this._PxlSource;
	}

	public void bmu(string value)
	{
		this._PxlSource = value;
	}

	/// <summary>
	/// os
	/// </summary>
	public string bmv()
	{
		return this._Os;
	}

	public void bmv(string value)
	{
		this._Os = value;
	}

	/// <summary>
	/// msclkid
	/// </summary>
	public string bmw()
	{
		return this._MsClkId;
	}

	public void bmw(string value)
	{
		this._MsClkId = value;
	}

	/// <summary>
	/// gclid
	/// </summary>
	public string bmx()
	{
		return this._GClId;
	}

	public void bmx(string value)
	{
		this._GClId = value;
	}

	/// <summary>
	/// fbclid
	/// </summary>
	public string bmy()
	{
		return this._FbClId;
	}

	public void bmy(string value)
	{
		this._FbClId = value;
	}

	/// <summary>
	/// showpriceplan
	/// </summary>
	public int cid()
	{
		return this._ShowPricePlan;
	}

	public void bmf(int value)
	{
		this._ShowPricePlan = value;
	}

	/// <summary>
	/// hdinstpg
	/// </summary>
	public int cie()
	{
		return this._HdInstPg;
	}

	public void bmg(int value)
	{
		this._HdInstPg = value;
	}

	/// <summary>
	/// hdunistpg
	/// </summary>
	public int cif()
	{
		return this._HdUnistPg;
	}

	public void bmh(int value)
	{
		this._HdUnistPg = value;
	}
}

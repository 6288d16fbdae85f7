/// <summary>
/// The campaign parameters of a parameter file, each with a getter and a setter.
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
	public string GetUtmSource()
	{
		return this._UtmSource;
	}

	public void SetUtmSource(string value)
	{
		this._UtmSource = value;
	}

	/// <summary>
	/// utm_campaign
	/// </summary>
	public string GetUtmCampaign()
	{
		return this._UtmCampaign;
	}

	public void SetUtmCampaign(string value)
	{
		this._UtmCampaign = value;
	}

	/// <summary>
	/// utm_pubid
	/// </summary>
	public string GetUtmPubId()
	{
		return this._UtmPubId;
	}

	public void SetUtmPubId(string value)
	{
		this._UtmPubId = value;
	}

	/// <summary>
	/// utm_medium
	/// </summary>
	public string GetUtmMedium()
	{
		return this._UtmMedium;
	}

	public void SetUtmMedium(string value)
	{
		this._UtmMedium = value;
	}

	/// <summary>
	/// at
	/// </summary>
	public string GetAt()
	{
		return this._At;
	}

	public void SetAt(string value)
	{
		this._At = value;
	}

	/// <summary>
	/// ctx
	/// </summary>
	public string GetCtx()
	{
		return this._Ctx;
	}

	public void SetCtx(string value)
	{
		this._Ctx = value;
	}

	/// <summary>
	/// plt
	/// </summary>
	public string GetPlt()
	{
		return this._Plt;
	}

	public void SetPlt(string value)
	{
		this._Plt = value;
	}

	/// <summary>
	/// va
	/// </summary>
	public string GetVa()
	{
		return this._Va;
	}

	public void SetVa(string value)
	{
		this._Va = value;
	}

	/// <summary>
	/// lpid
	/// </summary>
	public string GetLpId()
	{
		return this._LpId;
	}

	public void SetLpId(string value)
	{
		this._LpId = value;
	}

	/// <summary>
	/// btnid
	/// </summary>
	public string GetBtnId()
	{
		return this._BtnId;
	}

	public void SetBtnId(string value)
	{
		this._BtnId = value;
	}

	/// <summary>
	/// vb
	/// </summary>
	public string GetVb()
	{
		return this._Vb;
	}

	public void SetVb(string value)
	{
		this._Vb = value;
	}

	/// <summary>
	/// vc
	/// </summary>
	public string GetVc()
	{
		return this._Vc;
	}

	public void SetVc(string value)
	{
		this._Vc = value;
	}

	/// <summary>
	/// referurl
	/// </summary>
	public string GetReferUrl()
	{
		return this._ReferUrl;
	}

	public void SetReferUrl(string value)
	{
		this._ReferUrl = value;
	}

	/// <summary>
	/// p
	/// </summary>
	public string GetPixel()
	{
		return this._Pixel;
	}

	public void SetPixel(string value)
	{
		this._Pixel = value;
	}

	/// <summary>
	/// utm_context
	/// </summary>
	public string GetUtmContext()
	{
		return this._UtmContext;
	}

	public void SetUtmContext(string value)
	{
		this._UtmContext = value;
	}

	/// <summary>
	/// uidn
	/// </summary>
	public string GetUidn()
	{
		return this._Uidn;
	}

	public void SetUidn(string value)
	{
		this._Uidn = value;
	}

	/// <summary>
	/// pxlsource
	/// </summary>
	public string GetPxlSource()
	{
		return this._PxlSource;
	}

	public void SetPxlSource(string value)
	{
		this._PxlSource = value;
	}

	/// <summary>
	/// os
	/// </summary>
	public string GetOs()
	{
		return this._Os;
	}

	public void SetOs(string value)
	{
		this._Os = value;
	}

	/// <summary>
	/// msclkid
	/// </summary>
	public string GetMsClkId()
	{
		return this._MsClkId;
	}

	public void SetMsClkId(string value)
	{
		this._MsClkId = value;
	}

	/// <summary>
	/// gclid
	/// </summary>
	public string GetGClId()
	{
		return this._GClId;
	}

	public void SetGClId(string value)
	{
		this._GClId = value;
	}

	/// <summary>
	/// fbclid
	/// </summary>
	public string GetFbClId()
	{
		return this._FbClId;
	}

	public void SetFbClId(string value)
	{
		this._FbClId = value;
	}

	/// <summary>
	/// showpriceplan
	/// </summary>
	public int GetShowPricePlan()
	{
		return this._ShowPricePlan;
	}

	public void SetShowPricePlan(int value)
	{
		this._ShowPricePlan = value;
	}

	/// <summary>
	/// hdinstpg
	/// </summary>
	public int GetHdInstPg()
	{
		return this._HdInstPg;
	}

	public void SetHdInstPg(int value)
	{
		this._HdInstPg = value;
	}

	/// <summary>
	/// hdunistpg
	/// </summary>
	public int GetHdUnistPg()
	{
		return this._HdUnistPg;
	}

	public void SetHdUnistPg(int value)
	{
		this._HdUnistPg = value;
	}
}

/*
 * Data-contract shapes for plan and pricing data: a PlanInfo carries checkout and currency
 * settings plus three lists of Plans, and each Plans entry describes one plan with its prices.
 * Serialized names match the property names except where a DataMember sets Name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WelteLix.InAppSDK
{
    [Serializable]
    [DataContract]
    public class PlanInfo
    {
        [DataMember]
        public int action { get; set; }
        [DataMember]
        public int checkout { get; set; }
        /// <summary>
        /// Nullable members here and in Plans, such as model, fpdprice and issplit, can be left
        /// unset, while non-nullable numbers such as action read 0 until assigned.
        /// </summary>
        [DataMember]
        public int? model { get; set; }
        [DataMember]
        public string ccode { get; set; }
        [DataMember]
        public int gatewayid { get; set; }
        [DataMember]
        public string Symbol { get; set; }
        [DataMember]
        public string currency { get; set; }
        [DataMember]
        public decimal? fpdprice { get; set; }
        [DataMember]
        public bool? issplit { get; set; }
        [DataMember]
        public string PriceSeprator { get; set; }
        [DataMember]
        public string backupurl { get; set; }
        [DataMember]
        public List<Plans> free_plan { get; set; }
        [DataMember]
        public List<Plans> ex_plan { get; set; }
        /// <summary>
        /// Serialized under the key plan, not PlanList.
        /// </summary>
        [DataMember(Name = "plan")]
        public List<Plans> PlanList { get; set; }

        /// <summary>
        /// Starting every list empty lets callers add to or enumerate a freshly constructed
        /// instance without a null check.
        /// </summary>
        public  PlanInfo()
        {
            free_plan = new List<Plans>();
            ex_plan = new List<Plans>();
            PlanList = new List<Plans>();
        }
       
    }

    [Serializable]
    [DataContract]
    public class Plans
    {
        public Plans()
        {
        }
       
        [DataMember]
        public int planid { get; set; }

        [DataMember]
        public string pdplanid { get; set; }

        [DataMember]
        public string planname { get; set; }

        [DataMember]
        public string planskey { get; set; }

        [DataMember]
        public int month { get; set; }

        [DataMember]
        public decimal? mprice { get; set; }

        [DataMember]
        public decimal tprice { get; set; }

        [DataMember]
        public string url { get; set; }

        [DataMember]
        public bool? Istrial { get; set; }

        /// <summary>
        /// Serialized as Dis_25, Dis_50 and Dis_75; all three are nullable, unlike tprice.
        /// </summary>
        [DataMember(Name = "Dis_25")]
        public decimal? Discount25 { get; set; }

        [DataMember(Name = "Dis_50")]
        public decimal? Discount50 { get; set; }

        [DataMember(Name = "Dis_75")]
        public decimal? Discount75 { get; set; }
    }
}

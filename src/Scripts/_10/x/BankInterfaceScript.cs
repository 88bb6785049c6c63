/*
 * Queries the E10 database through LINQ to SQL for electronic funds transfer heads that are not
 * system records and are referenced by active pay methods. It returns them as the
 * BankInterfaceData that the "BankInterfaces" probe consumes, with each column copied unchanged
 * into an EFTHead.
 */
using Brironix.ERPAnalyser.Core;
using System;
using System.Data.Linq.Mapping;
using System.Dynamic;
using System.Linq;

namespace Brironix.ERPAnalyser.Probe.Scripts._10.x
{
    /// <summary>
    /// Columns map by property name, since no Column attribute gives a name.
    /// </summary>
    [Table(Name = "Erp.EFTHead")]
    public class TblEFTHead
    {
        [Column]
        public bool IsSystem { get; set; }
        [Column]
        public String Company { get; set; }
        [Column]
        public int EFTHeadUID { get; set; }
        [Column]
        public String Name { get; set; }
        /// <summary>
        /// Type becomes EFTType, which the probe turns into a label.
        /// </summary>
        [Column]
        public int Type { get; set; }
        [Column]
        public String Program { get; set; }
        [Column]
        public String Description { get; set; }
    }

    [Table(Name = "Erp.PayMethod")]
    public class TblPayMethod
    {
        [Column]
        public bool InActive { get; set; }
        [Column]
        public String Company { get; set; }
        /// <summary>
        /// Links a pay method to an interface within the same company, forming the second half of
        /// the join key.
        /// </summary>
        [Column]
        public int EFTHeadUID { get; set; }
    }

    [ProbeScript("BankInterfaces")]
    public class BankInterfaceScript
        : ProbeScript<BankInterfaceData>
    {
        override public BankInterfaceData Run()
        {
            // Both queries are deferred, so these filters run in the database as part of the join.
            var banks = Db.GetTable<TblEFTHead>().Where(eft => eft.IsSystem == false);
            var pays = Db.GetTable<TblPayMethod>().Where(pay => pay.InActive == false);
            // Joining on company plus UID keeps only interfaces used by at least one active pay
            // method. Each interface appears once, however many active pay methods use it.
            var results = banks.Join(pays, head => new { head.Company, head.EFTHeadUID }, pay => new { pay.Company, pay.EFTHeadUID }, (head, pay) => new { Head = head, Pay = pay })
                               .Select(result => result.Head)
                               .Distinct()
                               .ToList()
                               .Select(bank => new EFTHead()
                               {
                                   Company = bank.Company,
                                   Name = bank.Name,
                                   EFTType = bank.Type,
                                   Program = bank.Program,
                                   Description = bank.Description,
                               });
            // The database query runs at ToList, and the EFTHead projection then runs in memory
            // once, when the list is filled.
            return new BankInterfaceData()
            {
                EFTHeads = new System.Collections.Generic.List<EFTHead>(results)
            };
        }
    }

}

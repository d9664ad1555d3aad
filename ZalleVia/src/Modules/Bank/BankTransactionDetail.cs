/*
 * Spreads a bank transaction amount over the voucher categories of a profile's apartments and
 * builds the payload that posts that split. Each VoucherCategories keeps its open debt in Value
 * and the user-editable share in InternalValueForPost. AddDefaultAmounts fills those shares once,
 * while UpdateDefaultAmounts clears every share and recomputes it with change notices for bound
 * fields. GetPostObject then reads the shares back, keeping only positive ones.
 */
using ZalleVia.Globalization;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace ZalleVia.Modules.Bank
{
    public class BankTransactionDetail
    {
        public string FullName { get; set; }

        public string ApartmentName { get; set; }

        public List<BankTransactionDetailRow> Apartments { get; set; }

        /// <summary>
        /// Gives each category with positive debt, in apartment then category order, no more than
        /// its Value. Any leftover then goes to the first such category. With amount 350 and debts
        /// 100 and 200, the shares become 150 and 200. The loop stops once under 1 remains, so with
        /// 100.5 against 100 and 50, the first gets 100.5. Shares are neither cleared first nor
        /// announced to the UI. Apartments or any Categories being null makes this throw.
        /// </summary>
        public void AddDefaultAmounts(decimal amount)
        {
            decimal balance = amount;
            List<VoucherCategories> orderedCategories = Apartments.SelectMany(x => x.Categories.Where(c => c.Value > 0)).ToList();
            if (orderedCategories.Any())
            {
                foreach (VoucherCategories cat in orderedCategories)
                {
                    if (balance < 1)
                        break;

                    decimal valueToUse = balance > cat.Value ? cat.Value : balance;
                    cat.InternalValueForPost.Value = valueToUse;
                    balance -= valueToUse;
                }

                if (balance > 0)
                {
                    var cat = orderedCategories.FirstOrDefault();
                    if (cat != null)
                        cat.InternalValueForPost.Value += balance;
                }
            }
            else
            {
                // With no positive debt, the whole amount goes to the category whose id is the
                // empty-Guid string. If none exists it goes to the very first category, and if
                // there are no categories at all nothing is set.
                VoucherCategories cat = Apartments.SelectMany(x => x.Categories.Where(c => c.VoucherCategoryExternalId == System.Guid.Empty.ToString())).FirstOrDefault();
                if (cat == null)
                    cat = Apartments.SelectMany(x => x.Categories).FirstOrDefault();

                if (cat != null)
                    cat.InternalValueForPost.Value = balance;
            }
        }

        /// <summary>
        /// Same split as AddDefaultAmounts, but it first zeroes every share and raises a change
        /// notice after each write. That way amounts from an earlier split cannot linger in bound
        /// fields.
        /// </summary>
        public void UpdateDefaultAmounts(decimal amount)
        {
            decimal balance = amount;
            foreach (VoucherCategories cat in Apartments.SelectMany(x => x.Categories))
            {
                cat.InternalValueForPost.Value = 0;
                cat.InternalValueForPost.RaiseValuePropertyChanged();
            }
                

            List<VoucherCategories> orderedCategories = Apartments.SelectMany(x => x.Categories.Where(c => c.Value > 0)).ToList();
            if (orderedCategories.Any())
            {
                foreach (VoucherCategories cat in orderedCategories)
                {
                    if (balance < 1)
                        break;

                    decimal valueToUse = balance > cat.Value ? cat.Value : balance;
                    cat.InternalValueForPost.Value = valueToUse;
                    cat.InternalValueForPost.RaiseValuePropertyChanged();
                    balance -= valueToUse;
                }

                if (balance > 0)
                {
                    var cat = orderedCategories.FirstOrDefault();
                    if (cat != null)
                    {
                        cat.InternalValueForPost.Value += balance;
                        cat.InternalValueForPost.RaiseValuePropertyChanged();
                    }
                        
                }
            }
            else
            {
                VoucherCategories cat = Apartments.SelectMany(x => x.Categories.Where(c => c.VoucherCategoryExternalId == System.Guid.Empty.ToString())).FirstOrDefault();
                if (cat == null)
                    cat = Apartments.SelectMany(x => x.Categories).FirstOrDefault();

                if (cat != null)
                {
                    cat.InternalValueForPost.Value = balance;
                    cat.InternalValueForPost.RaiseValuePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Apartments whose shares are all zero are left out, and within a kept apartment only
        /// categories with a positive share are listed, with the share as Amount.
        /// </summary>
        public TransactionPostDto GetPostObject(string transactionExternalId, string profileExternalId)
        {
            TransactionPostDto trDto = new TransactionPostDto
            {
                ExternalId = transactionExternalId,
                ProfileExternalId = profileExternalId,
                Apartments = Apartments.Where(c => c.Categories.Any(cat => cat.InternalValueForPost.Value > 0)).Select(c => new Apartments
                {
                    ExternalId = c.ApartmentExternalId,
                    Categories = c.Categories.Where(cat => cat.InternalValueForPost.Value > 0).Select(cat =>
                            new Categories
                            {
                                ExternalId = cat.VoucherCategoryExternalId,
                                Amount = cat.InternalValueForPost.Value,
                            }).ToList()
                }).ToList()
            };

            return trDto;
        }
    }

    public class BankTransactionDetailRow
    {
        public int ApartmentId { get; set; }

        public string ApartmentExternalId { get; set; }

        public string ApartmentName { get; set; }

        public string ApartmentExitDate { get; set; }

        public string Currency { get; set; } = "TL";

        public List<VoucherCategories> Categories { get; set; }

        [JsonIgnore]
        public string ApartmentTotal => Utility.Extensions.DecimalToMoney(Categories.Sum(c => c.Value), Currency);

        /// <summary>
        /// Each call adds another pair of rules to every category, so calling it twice doubles
        /// them.
        /// </summary>
        public void AddValidationRules()
        {
            foreach (VoucherCategories cat in Categories)
            {
                cat.AddValidations();
            }
        }
    }

    public class TransactionPostDto
    {
        public string ExternalId { get; set; }

        public string ProfileExternalId { get; set; }

        public List<Apartments> Apartments { get; set; }
    }

    public class Apartments
    {
        public string ExternalId { get; set; }

        public List<Categories> Categories { get; set; }
    }

    public class Categories
    {
        public string ExternalId { get; set; }

        public decimal Amount { get; set; }
    }
}

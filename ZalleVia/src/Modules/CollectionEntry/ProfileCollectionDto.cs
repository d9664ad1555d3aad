/*
 * Splits a decimal amount across the categories of all apartments and writes each share into the
 * category's InternalValueForPost. Categories with a positive Value are filled in order, each up
 * to its own Value, and any leftover is added to the first of them. If no category has a positive
 * Value, one fallback category receives the whole amount. UpdateDefaultAmounts does the same after
 * zeroing every category, and it raises a change notification for each value it writes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace ZalleVia.Modules.CollectionEntry
{
    public class ProfileCollectionDto
    {
        public List<ApartmentCollectionDto> Apartments { get; set; }
        
        /// <summary>
        /// Earlier shares are not cleared, so categories outside the filled set, or those skipped
        /// once the loop stops, keep their previous InternalValueForPost.
        /// </summary>
        public void AddDefaultAmounts(decimal amount)
        {
            var remainingAmount = amount;
            var filledUsers = Apartments.SelectMany(x => x.Categories.Where(c => c.Value > 0)).ToList();

            if (filledUsers.Any())
            {
                foreach (var filledUser in filledUsers)
                {
                    // The loop stops once less than one unit is left, and that fraction goes to
                    // the first filled category below. For example, 100.5 over Values 100 and 80
                    // gives 100 to the first, leaves 0.5, and the first ends at 100.5.
                    if (remainingAmount < 1)
                    {
                        break;
                    }

                    // Each share is the smaller of the remaining amount and the category's Value.
                    // For example, 150 over Values 100 and 80 gives 100, then 50.
                    var subtractFromRemainingAmount = remainingAmount > filledUser.Value ? filledUser.Value : remainingAmount;
                    filledUser.InternalValueForPost.Value = (subtractFromRemainingAmount);
                    remainingAmount -= subtractFromRemainingAmount;
                }

                // A leftover remains when the Values sum to less than the amount. For example, 250
                // over Values 100 and 80 gives 100 and 80, then the first category grows to 170.
                if (remainingAmount > 0)
                {
                    var firstFilled = filledUsers.FirstOrDefault();
                    if (firstFilled != null)
                    {
                        firstFilled.InternalValueForPost.Value = (firstFilled.InternalValueForPost.Value + remainingAmount);
                    }
                }
                return;
            }

            // The fallback is the first category whose ExternalId equals the string form of
            // Guid.Empty, or else the first category overall. If there are no categories, nothing
            // is written.
            var noAmountUser = Apartments.SelectMany(x => x.Categories.Where(c => c.ExternalId==Guid.Empty.ToString())).FirstOrDefault();
            if (noAmountUser == null)
            {
                noAmountUser = Apartments.SelectMany(x => x.Categories).FirstOrDefault();
            }
            var enteredValue = noAmountUser;
            if (enteredValue != null)
            {
                enteredValue.InternalValueForPost.Value = (amount);
            }
        }

        public void UpdateDefaultAmounts(decimal amount)
        {
            var remainingAmount = amount;

            // önce her kullanıcıyı sıfırla
            foreach (var user in Apartments.SelectMany(x => x.Categories))
            {
                // Zeroing everything first stops shares from a previous call from lingering on
                // categories that this call does not fill.
                user.InternalValueForPost.Value = 0;
                user.InternalValueForPost.RaiseValuePropertyChanged();
            }

            // Ardından miktar alanı set et
            var filledUsers = Apartments.SelectMany(x => x.Categories.Where(c => c.Value > 0)).ToList();

            if (filledUsers.Any())
            {
                foreach (var filledUser in filledUsers)
                {
                    if (remainingAmount < 1)
                    {
                        break;
                    }

                    var subtractFromRemainingAmount = remainingAmount > filledUser.Value ? filledUser.Value : remainingAmount;
                    filledUser.InternalValueForPost.Value = (subtractFromRemainingAmount);
                    filledUser.InternalValueForPost.RaiseValuePropertyChanged();
                    remainingAmount -= subtractFromRemainingAmount;
                }

                if (remainingAmount > 0)
                {
                    var firstFilled = filledUsers.FirstOrDefault();
                    if (firstFilled != null)
                    {
                        firstFilled.InternalValueForPost.Value = (firstFilled.InternalValueForPost.Value + remainingAmount);
                        firstFilled.InternalValueForPost.RaiseValuePropertyChanged();
                    }
                }
                return;
            }

            var noAmountUser = Apartments.SelectMany(x => x.Categories.Where(c => c.ExternalId == Guid.Empty.ToString())).FirstOrDefault();
            if (noAmountUser == null)
            {
                noAmountUser = Apartments.SelectMany(x => x.Categories).FirstOrDefault();
            }
            var enteredValue = noAmountUser;
            if (enteredValue != null)
            {
                enteredValue.InternalValueForPost.Value = (amount);
                enteredValue.InternalValueForPost.RaiseValuePropertyChanged();
            }
        }
    }
}

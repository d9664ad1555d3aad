/*
 * Request body for creating a collection, built by CollectionEntryDto.GetCollectionEntryForPost.
 * The selected person's id travels as ProfileId, and only positive category amounts are included.
 */
using ZalleVia.Modules.Bank;
using System;
using System.Collections.Generic;

namespace ZalleVia.Modules.CollectionEntry
{
    public class CollectionEntryPostDto
    {
        public DateTime CollectionDate { get; set; }

        public int CashEntryId { get; set; }

        public string Description { get; set; }

        public string DocumentNumber { get; set; }

        public int ProfileId { get; set; }

        public List<BankTransactionDetailRow> ApartmentAmounts { get; set; }
    }
}

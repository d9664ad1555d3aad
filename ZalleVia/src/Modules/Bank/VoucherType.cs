/*
 * Holds the income and expense voucher types as lists of Id and display value pairs.
 */
using System.Collections.Generic;

namespace ZalleVia.Modules.Bank
{
    public class VoucherType
	{
        public List<NameValue> IncomeVoucherTypes { get; set; }

        public List<NameValue> ExpenseVoucherTypes { get; set; }


    }

    public class NameValue
    {
        public int Id { get; set; }

        public string Value { get; set; }
    }

}

using System;
using System.Linq;
using Xamarin.Forms;

namespace ZalleVia.CustomControls
{
    /// <summary>A behavior that reacts to each change of its entry's text.</summary>
    public abstract class EntryTextBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry entry)
        {
            entry.TextChanged += OnTextChanged;
            base.OnAttachedTo(entry);
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(entry);
        }

        protected abstract void OnTextChanged(object sender, TextChangedEventArgs e);
    }

    /// <summary>
    /// Drops the zeros a number is typed with at its start ("007" becomes "7"); "0" alone and
    /// "0," before decimals stay.
    /// </summary>
    public class ZeroRemoverBehavior : EntryTextBehavior
    {
        protected override void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var text = e.NewTextValue;
            if (text != null && text.Length > 1 && text[0] == '0' && char.IsDigit(text[1]))
                ((Entry)sender).Text = text.TrimStart('0').Length == 0 ? "0" : text.TrimStart('0');
        }
    }

    /// <summary>Lets only digits into the entry: a change with any other character is undone.</summary>
    public class NumericValidationBehavior : EntryTextBehavior
    {
        protected override void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.NewTextValue) && !e.NewTextValue.All(char.IsDigit))
                ((Entry)sender).Text = e.OldTextValue;
        }
    }

    /// <summary>
    /// Keeps the text to maxLength characters; when the limit is reached and notifyOnLimit is set,
    /// runs limitReached (the entry moves on to its next field).
    /// </summary>
    public class EntryLengthValidatorBehavior : EntryTextBehavior
    {
        readonly int maxLength;
        readonly bool notifyOnLimit;
        readonly Action limitReached;

        public EntryLengthValidatorBehavior(int maxLength, bool notifyOnLimit, Action limitReached)
        {
            this.maxLength = maxLength;
            this.notifyOnLimit = notifyOnLimit;
            this.limitReached = limitReached;
        }

        protected override void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            var text = e.NewTextValue ?? "";
            if (text.Length > maxLength)
            {
                ((Entry)sender).Text = text.Substring(0, maxLength);
                return;
            }
            if (text.Length == maxLength && (e.OldTextValue ?? "").Length < maxLength && notifyOnLimit)
                limitReached?.Invoke();
        }
    }
}

// Stand-in for the job runtime that src/ was compiled against: the values a job's variables hold.
// Written from the calls in src/.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace WinAutomation.Shared.Runtime.Variants
{
    public abstract class Variant
    {
        public static Variant CreateVariant(object value)
        {
            if (value is Variant) { return (Variant)value; }
            if (value is string) { return new TextVariant((string)value); }
            // null gives 0. A value that Convert.ToDecimal cannot take throws.
            return new NumericVariant(Convert.ToDecimal(value, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Joins the two values as text.
        /// </summary>
        public static Variant operator +(Variant left, Variant right)
        {
            // Two numbers are joined as text too: 1 + 2 gives "12".
            return new TextVariant(left.ToString() + right.ToString());
        }

        /// <summary>
        /// An item of a list, by its 0-based number.
        /// </summary>
        public virtual Variant this[Variant index]
        {
            get { throw new InvalidOperationException(GetType().Name + " is not a list"); }
            set { throw new InvalidOperationException(GetType().Name + " is not a list"); }
        }

        public virtual IEnumerator GetEnumerator()
        {
            throw new InvalidOperationException(GetType().Name + " is not a list");
        }

        internal virtual void AddItem(Variant item)
        {
            throw new InvalidOperationException(GetType().Name + " is not a list");
        }
    }

    public class TextVariant : Variant
    {
        private readonly string _Text;

        public TextVariant() : this(string.Empty)
        {
        }

        public TextVariant(string text)
        {
            _Text = text;
        }

        public override string ToString()
        {
            return _Text;
        }
    }

    /// <summary>
    /// A folder's path.
    /// </summary>
    public class FolderVariant : TextVariant
    {
        public FolderVariant() { }

        public FolderVariant(string path) : base(path) { }
    }

    /// <summary>
    /// A file's path.
    /// </summary>
    public class FileVariant : TextVariant
    {
        public FileVariant() { }

        public FileVariant(string path) : base(path) { }
    }

    public class NumericVariant : Variant
    {
        public NumericVariant(decimal value)
        {
            Value = value;
        }

        public decimal Value { get; private set; }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }
    }

    public class ListVariant<T> : Variant, IEnumerable<T> where T : Variant
    {
        private readonly List<T> _Items = new List<T>();

        public ListVariant()
        {
        }

        internal ListVariant(IEnumerable<T> items)
        {
            _Items.AddRange(items);
        }

        public override Variant this[Variant index]
        {
            // A fractional index is truncated: 1.7 reads item 1.
            get { return _Items[(int)((NumericVariant)index).Value]; }
            // The value must be a T, else InvalidCastException.
            set { _Items[(int)((NumericVariant)index).Value] = (T)value; }
        }

        public override IEnumerator GetEnumerator()
        {
            return _Items.GetEnumerator();
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return _Items.GetEnumerator();
        }

        internal override void AddItem(Variant item)
        {
            _Items.Add((T)item);
        }
    }

    public class ExcelInstanceVariant : Variant
    {
        /// <summary>
        /// A running Excel instance, as the Excel actions hand it to a variable.
        /// </summary>
        public interface IExcelInstanceFacadeToVariant
        {
        }

        public ExcelInstanceVariant()
        {
        }

        public ExcelInstanceVariant(IExcelInstanceFacadeToVariant instance)
        {
            Instance = instance;
        }

        public IExcelInstanceFacadeToVariant Instance { get; private set; }
    }
}

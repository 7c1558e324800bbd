/*
 * Base for bindable objects that raises PropertyChanged with a name taken from a lambda rather
 * than a string literal.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace MvvmLight
{
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        #region PopertyChaned
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propName));
        }

        /// <summary>
        /// For SetProperty(ref _name, value, () =&gt; Name) the body's Member is the Name property,
        /// so "Name" is raised; a lambda naming a field throws. The event is raised even when the
        /// value is unchanged.
        /// </summary>
        protected virtual void SetProperty<T>(ref T propField, T value, Expression<Func<T>> expr)
        {
            MemberExpression rExpr = expr.Body as MemberExpression;
            if(rExpr == null)
            {
                throw new ArgumentException("Expression must be a MemberExpression!", "expr");
            }
            PropertyInfo rPropInfo = rExpr.Member as PropertyInfo;
            if(rPropInfo==null)
            {
                throw new ArgumentException("Expression must be a PropertyExpression!", "expr");
            }
            string propName = rPropInfo.Name;
            propField = value;
            this.OnPropertyChanged(propName);
        }


        #endregion


    }
}

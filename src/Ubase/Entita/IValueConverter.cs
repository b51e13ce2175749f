using System;

namespace TELVIDEX.Ubase.Entita
{
    /// <summary>
    /// Interface utile alla presentazione che rappresenta un convertitore da un tipo di 
    /// dato ad un altro tipo
    /// </summary>
    public interface IValueConverter
    {
        /// <summary>
        /// Metodo utilizzato per convertire un tipo di valore in
        /// un'altro tipo di valore.
        /// </summary>
        /// <param name="value">Il valore da convertire.</param>
        /// <param name="targetType">Il tipo al quale il valore 
        /// deve essere convertito.</param>
        /// <param name="parameter">Parametro addizionale.</param>
        /// <param name="culture">CultureInfo.</param>
        /// <returns>Il valore convertito.</returns>
        object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture);

        /// <summary>
        /// Metodo utilizzato per convertire un tipo di valore in
        /// un'altro tipo di valore.
        /// </summary>
        /// <param name="value">Il valore da convertire.</param>
        /// <param name="targetType">Il tipo al quale il valore 
        /// deve essere convertito.</param>
        /// <param name="parameter">Parametro addizionale.</param>
        /// <param name="culture">CultureInfo.</param>
        /// <returns>Il valore convertito.</returns>
        object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture);
    }
}

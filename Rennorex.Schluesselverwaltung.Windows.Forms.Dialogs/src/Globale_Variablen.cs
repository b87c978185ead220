namespace Globale_Variablen
{
    // DateTimeValidationRule, DateTimeValidationBeyondMinValueRule and FormInputAlt name this
    // namespace in a using; none of its types is used by them.
}

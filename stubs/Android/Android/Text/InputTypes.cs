// Stands in for Mono.Android's Android.Text.InputTypes (android.text.InputType).
using System;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        ClassDatetime = 4,
        NumberFlagSigned = 4096,
        NumberFlagDecimal = 8192,
        TextVariationEmailAddress = 32,
        TextVariationShortMessage = 64,
        TextVariationPersonName = 96,
        TextVariationPassword = 128
    }
}

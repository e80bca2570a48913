/*
 * Lists three verify modes with explicit values 0, 1 and 2.
 */
using UnityEngine;

namespace OnePF
{
    public enum OptionsVerifyMode { VERIFY_EVERYTHING = 0, VERIFY_SKIP = 1, VERIFY_ONLY_KNOWN = 2 };
}

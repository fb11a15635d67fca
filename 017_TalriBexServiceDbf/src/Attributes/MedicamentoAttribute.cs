/*
 * Declares an attribute with no members, so it carries no data.
 */
using System;

namespace TalriBex.ServiceDbf.Attributes {
    public class MedicamentoAttribute : Attribute {

    }
}

// Stand-in for the Office primary interop assemblies, which no registry here serves.
// Program.cs and Cal_smakReferans_m.cs only name these namespaces in using aliases;
// no member of either is called, so the namespaces are all that is declared.
namespace Microsoft.Office.Interop.Excel
{
}

namespace Microsoft.Office.Interop.Word
{
}

// Stand-in for the ArabicSupport plug-in (not served by any registry): only the namespace that the
// scripts' `using ArabicSupport;` lines need; they call none of its members.
namespace ArabicSupport
{
}

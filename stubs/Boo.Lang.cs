// Stands in for Boo's runtime (Boo.Lang): the scripts import it, and nothing of it is called.
namespace Boo.Lang { }

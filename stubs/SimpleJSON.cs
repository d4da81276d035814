// Stand-in for the SimpleJSON plug-in, which no registry serves: the scripts only name its namespace.
namespace SimpleJSON
{
}

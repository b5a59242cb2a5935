// NetConn imports this namespace; nothing of it is left since ReqAndRes lives in NFUN.
namespace WELRETRA
{
}

// Stand-in for Ultimate Mobile's billing connection result.
public class UM_BillingConnectionResult
{
}

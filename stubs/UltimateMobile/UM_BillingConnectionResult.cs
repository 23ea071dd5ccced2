// Stand-in for Ultimate Mobile's billing connection result.
public class UM_BillingConnectionResult
{
    public readonly bool isSuccess;
    public readonly string message;

    public UM_BillingConnectionResult(bool isSuccess, string message)
    {
        this.isSuccess = isSuccess;
        this.message = message;
    }
}

// AcitivityConfirmView 的 returnType (没有地方读它)
public enum ReturnType
{
    NULL,
}

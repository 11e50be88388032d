namespace DiagnosisEasyMailTool {
    /// <summary>
    /// EasyLinkMail Pro, the Pro edition of EasyLinkMail: the same files, components and add-in.
    /// </summary>
    internal class ELMPro : ELM {
    }
}

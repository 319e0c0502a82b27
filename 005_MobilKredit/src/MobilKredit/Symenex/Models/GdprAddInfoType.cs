/*
 * Byte-backed keys, numbered 1 to 10, naming the kinds of GDPR additional info texts.
 */
namespace MobilKredit.Symenex.Models
{
    /// <summary>
    /// Values start at 1, so the default value 0 matches no named member.
    /// </summary>
    public enum GdprAddInfoType : byte
    {
        Admin = 1,
        Proccessor = 2,
        Commissioner = 3,
        PurposeOfProcessing = 4,
        SubjectRights = 5,
        Permission = 6,
        PermissionAdd1 = 7,
        PermissionAdd2 = 8,
        ListOfData = 9,
        AdminDeclaration = 10
    }
}

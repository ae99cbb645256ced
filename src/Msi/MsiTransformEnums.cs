/*
 * TransformArt names four kinds of change, with NotChanged as the 0 default.
 */
namespace Siemens.Automation.Setup.Core.Msi {
    using System;

    public enum TransformArt {
        NotChanged = 0,
        Deleted = 1,
        Changed = 2,
        Inserted = 3
    }
}

namespace Siemens.Automation.Setup.Core.Msi.Interop {
    using System;

    /// <summary>
    /// With Flags, conditions combine by OR, for example ADDEXISTINGROW | DELMISSINGROW gives 3; no
    /// member takes 0x40 or 0x80.
    /// </summary>
    [Flags]
    public enum MSITRANSFORMERRORCONDITIONS {
        MSITRANSFORM_ERROR_ADDEXISTINGROW = 1,
        MSITRANSFORM_ERROR_DELMISSINGROW = 2,
        MSITRANSFORM_ERROR_ADDEXISTINGTABLE = 4,
        MSITRANSFORM_ERROR_DELMISSINGTABLE = 8,
        MSITRANSFORM_ERROR_UPDATEMISSINGROW = 0x10,
        MSITRANSFORM_ERROR_CHANGECODEPAGE = 0x20,
        MSITRANSFORM_ERROR_VIEWTRANSFORM = 0x100
    }
}

/*
 * Enumerations for plugin exit statuses, handling of processed files, action kinds built on the
 * interop action types, save-as conflict choices and plugin kinds.
 */
using System.Xml.Serialization;

namespace eDocDropZone
{
    public enum ExitPluginStatus
    {
        unknown = -1,
        succes = 0,
        someError = 1,
        breakProcessing = 2,
        timeout = 4
    }
    public enum ProccessedFileAction
    {
        delete = 0,
        move = 1,
        keep = 2
    }
    public enum actionTypeEx
    {
        actionProcess = Interop.eDocPort.actionTypes.typeActionProcess,
        actionViewer = Interop.eDocPort.actionTypes.typeActionViewer,
        /// <summary>
        /// Numbering continues from the interop viewer value, so actionInfo implicitly becomes
        /// actionViewer + 2.
        /// </summary>
        actionSaveFile = actionViewer + 1,
        actionInfo
    }
    public enum saveAsIfDestinatioExistsTypeEx
    {
        askForAction = 0,
        autoNumber = 1,
        replaceExistingFile = 2
    }

    public enum pluginType
    {
        unknown,
        exe,
        dll,
        com
    }
}

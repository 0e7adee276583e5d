/*
 * Public contract of the data service: add items one by one, then close.
 */
using XECEEL2Shared.Interfaces.AssociatedData;

namespace AssociatedDataService.Interfaces;

public interface IAssociatedDataService : IDisposable
{
    bool Close();

    bool AddData(IXeceel2AssociatedData dataToSave);
}

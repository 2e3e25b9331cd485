/*
 * Contract for receivers that rebuild themselves from a list of IData.
 */
using System.Collections.Generic;
public interface IDataHandle
{
   void Refresh(List<IData> data);
};

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Components.AutomationFacade;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Entities.SoftwareSystems.Datatype;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.Variables;
using torneTec.SystemDesk.Libraries.BSWPluginBase.Automation;
using torneTec.SystemDesk.Plugins.BasicSw.Dap.Messages;

namespace torneTec.SystemDesk.Plugins.BasicSw.Dap
{
  public class DapGenerator
  {
    private readonly IDap dap;
    private readonly IRte rte;
    private readonly IIoHwAb iohw;

    private Libraries.BSWPluginBase.Automation.AutomationHelper.AutomationObjects automationObjects;
    public bool Success { get; set; }

    #region Generator

    public static List<IModule> GenerateDapConfig(IModuleConfiguration moduleConfig, IDap dap, IRte rte = null, IIoHwAb iohw = null)
    {
      var generator = new DapGenerator(dap, rte, moduleConfig, iohw);

      generator.GenerateDapIoPointsConfig();

      generator.GenerateDapInterventionsConfig();

      // Modules not supplied are dropped so callers get only the ones that were passed in.
      var modules = new List<IModule>() { dap, iohw, rte };
      modules.RemoveAll(m => m == null);
      return modules;
    }

    public DapGenerator(IDap dap, IRte rte, IModuleConfiguration moduleConfig, IIoHwAb iohw)
    {
      this.dap = dap;
      this.iohw = iohw;
      this.rte = rte;

      this.Success = this.InitializeAutomationVars(moduleConfig);
    }

    /// <summary>
    /// Always returns true; without a module configuration the automation objects stay unset.
    /// </summary>
    private bool InitializeAutomationVars(IModuleConfiguration moduleConfig)
    {
      if (moduleConfig != null)
        this.automationObjects = Libraries.BSWPluginBase.Automation.AutomationHelper.InitializeAutomationVars(moduleConfig);
      return true;
    }

    private IDapContext CreateOrGetContext(EnumDapContextKind contextKind)
    {
      // The first context of the kind is reused; duplicates are kept and only reported.
      var context = dap.DapContext.FirstOrDefault(c => c.DapContextKind == contextKind);
      if (context == null)
      {
        // Add DAP context
        context = dap.DapContext.AddNew(contextKind.ToString());
        context.DapContextKind = contextKind;
      }
      
      var count = dap.DapContext.Count(c => c.DapContextKind == contextKind);
      if (count > 1)
      {
        // Warning if multiple contexts are present
        new WarnMultipleContexts(contextKind.ToString(), context.GetName()).Submit();
      }
      return context;
    }

    #endregion

    #region Intervention Service Config

    private void GenerateDapInterventionsConfig()
    {
      // Get or create data access context
      var context = this.CreateOrGetContext(EnumDapContextKind.TestPoints);

      // Get service containers of RTE
      var items = new List<IModuleContainer>();
      if (rte != null && rte.RteIntervention.RteInterventionEnabled == true)
      {
        items.AddRange(rte.RteIntervention.RteInterventionService);
        items.AddRange(rte.RteIntervention.RteInterventionServiceEnable);
      }
      // clean up obsolete items
      this.CleanObsoleteItems(items, context);

      // if there is no RTE abort generation
      if (rte == null || rte.RteIntervention.RteInterventionEnabled == false)
      {
        // final clean up after get done from intervention services without RTE available
        this.CleanObsoleteItems(null, context);

        if (rte == null)
          new InfoNoRteModuleConfig().Submit();

        return;
      }

      // create signal data access points and signals
      Dictionary<IRteInterventionServiceEnable, IRteInterventionService> enableMapping = new Dictionary<IRteInterventionServiceEnable, IRteInterventionService>();
      foreach (IRteInterventionService service in rte.RteIntervention.RteInterventionService)
      {
        // create access points
        //----------------------

        if (!string.IsNullOrEmpty(service.RteInterventionServiceEnableRef))
        {
          // Collected so the enable signal below can name the service it switches; where several
          // services share an enable, the first one is named.
          IRteInterventionServiceEnable enable = rte.GetReferenceTarget(service.RteInterventionServiceEnableRef) as IRteInterventionServiceEnable;
          if (enable != null)
            enableMapping.TryAdd(enable, service);
        }

        if (service.RteInterventionServiceInput.NullableChoiceRteInterventionServiceInput == EnumRteInterventionServiceInput.Signal)
        {
          string serviceInputName = RteInterventionHelper.GetInterventionServiceInputName(rte, service);
          var signals = RteInterventionHelper.GetInterventionServiceSignals(rte, service, serviceInputName);

          IDapSignal signal = null;
          string signalRef = service.RteInterventionServiceInput.DataAccessPoint[0].DapSignalRef;
          // Check if signal is embedded in block
          var signalBlock = string.IsNullOrEmpty(signalRef) ? null : dap.GetReferenceTarget(signalRef) as IDapBlock;

          foreach (var signalInfo in signals)
          {
            // Without an existing block reference, every signal of the service gets the same
            // reference, so a formerly referenced signal is removed from its block once, not per
            // signal.
            string signalInfoRef = signalRef;
            if (signalBlock != null)
            {
              // Do not share IO blocks among test points, append signal name to the block name to enforce unique block names
              signalInfoRef = signalRef + "/" + signalInfo.Name;
            }
            signal = GenerateDapSignal(context, signalInfoRef, signalInfo.Name, "Default", EnumDirection.INPUT, serviceInputName);
            signal.Description = string.Format("Generated as input signal for intervention service {0}", service.GetName());
            if (!string.IsNullOrEmpty(service.Description))
              signal.Description += string.Format(":\n\n{0}", service.Description);
            SetDataTypeProps(signal, signalInfo);
          }

          // update reference for the last service signals
          if (signal != null)
          {
            // The signal's parent is a container source whose parent is the block, so the stored
            // reference names the block, not the last signal; later runs resolve it as an
            // IDapBlock and append each signal name to it.
            string signalRefPath = (((signal as ContainerBase).Parent as IContainerSource).Parent as ContainerBase).GetQualifiedName(false);
            service.RteInterventionServiceInput.DataAccessPoint[0].DapSignalRef = signalRefPath;
          }
        }

        if (service.RteInterventionServiceOutput.NullableChoiceRteInterventionServiceOutput == EnumRteInterventionServiceOutput.Signal)
        {
          string serviceOutputName = RteInterventionHelper.GetInterventionServiceOutputName(rte, service);
          var signals = RteInterventionHelper.GetInterventionServiceSignals(rte, service, serviceOutputName);

          IDapSignal signal = null;
          string signalRef = service.RteInterventionServiceOutput.DataAccessPoint[0].DapSignalRef;
          // Check if signal is embedded in block
          var signalBlock = string.IsNullOrEmpty(signalRef) ? null : dap.GetReferenceTarget(signalRef) as IDapBlock;

          foreach (var signalInfo in signals)
          {
            string signalInfoRef = signalRef;
            if (signalBlock != null)
            {
              // Do not share IO blocks among test points, append signal name to the block name to enforce unique block names
              signalInfoRef = signalRef + "/" + signalInfo.Name;
            }

            signal = GenerateDapSignal(context, signalInfoRef, signalInfo.Name, "Default", EnumDirection.OUTPUT, serviceOutputName);
            signal.Description = string.Format("Generated as output signal for intervention service {0}", service.GetName());
            if (!string.IsNullOrEmpty(service.Description))
              signal.Description += string.Format(":\n\n{0}", service.Description);
            SetDataTypeProps(signal, signalInfo);
          }

          // update reference for the last service signals
          if (signal != null)
          {
            // As for the input side, the qualified name taken is that of the enclosing block, so
            // one reference covers every signal generated for this output.
            string signalRefPath = (((signal as ContainerBase).Parent as IContainerSource).Parent as ContainerBase).GetQualifiedName(false);
            service.RteInterventionServiceOutput.DataAccessPoint[0].DapSignalRef = signalRefPath;
          }
        }
      }

      foreach (IRteInterventionServiceEnable serviceEnable in rte.RteIntervention.RteInterventionServiceEnable)
      {
        if (serviceEnable.RteInterventionServiceEnableInput == EnumRteInterventionServiceEnableInput.Default)
        {
          string serviceEnableInputName = RteInterventionHelper.GetInterventionServiceEnableInputName(rte, serviceEnable);
          // The enable signal is a plain boolean switch, so array size is cleared and it starts as
          // off.
          IDapSignal signal = GenerateDapSignal(context, serviceEnable.DapSignalRef, serviceEnableInputName, "Default", EnumDirection.INPUT);
          signal.Description = string.Format("Generated for service enable input {0}", serviceEnable.GetName());
          if (enableMapping.ContainsKey(serviceEnable))
          {
            signal.Description += string.Format(" for service {0}", enableMapping[serviceEnable].GetName());
            if (!string.IsNullOrEmpty(enableMapping[serviceEnable].Description))
              signal.Description += string.Format(":\n\n{0}", enableMapping[serviceEnable].Description);
          }
          signal.DapArraySize = null;
          signal.DapInitValue = "0";
          signal.DapBaseType = EnumDapBaseType.boolean;

          // update reference to the service enable signal
          string signalRefPath = (signal as ContainerBase).GetQualifiedName(false);
          serviceEnable.DapSignalRef = signalRefPath;
        }
      }

      // final clean up after get done from intervention services
      this.CleanObsoleteItems(null, context);

      // Inform about generation done
      if (dap.DapContext.Count(c => c.DapContextKind == EnumDapContextKind.TestPoints) > 0)
        new InfoGenerationDone(rte.GetName()).Submit();
    }

    private void SetDataTypeProps(IDapSignal signal, IInterventionSignalInfo signalInfo)
    {
      // Set array size
      signal.DapArraySize = signalInfo.ArrayWidth;

      // Set signal initial value
      signal.DapInitValue = InitValueText(signalInfo.InitValues);
      
      // Set signal unit
      signal.DapUnit = signalInfo.Unit;
      
      // Set data type
      if (signalInfo.HasScaling)
      {
        // Scalings only allowed on primitive types => set base type to float64
        signal.DapBaseType = EnumDapBaseType.float64;
      }
      else
      {
        // Parse base type from string
        EnumDapBaseType dapType;
        // Base types that do not parse case-insensitively into a DAP base type fall back to uint8.
        signal.DapBaseType = Enum.TryParse<EnumDapBaseType>(signalInfo.BaseType.ToString(), true, out dapType) ? dapType : EnumDapBaseType.uint8;
      }
    }

    private IDapSignal GenerateDapSignal(IDapContext context, string signalRef, string signalName, string groupName, EnumDirection direction,
                                         string blockName = null)
    {
      // Groups are looked up by name and reused; entry and exit function names are always
      // rewritten from the group name.
      IDapGroup group = context.DapGroup.GetContainerByName(groupName) ?? context.DapGroup.AddNew(groupName);

      // Set group props
      group.DapEntryFunctionName = string.Format("Dap_Entry_{0}", groupName);
      group.DapExitFunctionName = string.Format("Dap_Exit_{0}", groupName);

      // Add/Update block
      if (string.IsNullOrEmpty(blockName))
      blockName = string.Format("{0}_{1}", groupName, direction == EnumDirection.INPUT ? "Read" : "Write");

      IDapBlock block = group.DapBlock.GetContainerByName(blockName) ?? group.DapBlock.AddNew(blockName);

      // Add/Update signals
      // (Do not use retrieval method GetContainerByName without defining "closer" parent than dap context)
      IDapSignal signal = block.DapSignal.ToList().Find(item => item.GetName().Equals(signalName)) ?? block.DapSignal.AddNew(signalName);

      // Remove a formerly referenced signal from its block
      var reference = string.IsNullOrEmpty(signalRef) ? null : dap.GetReferenceTarget(signalRef) as IModuleContainer;
      // A stale reference to a different signal is removed from its old block; the signal may sit
      // directly in a block or one level deeper under a container source.
      if (reference != null && !signal.Equals(reference))
      {
        ContainerBase referenceContainer = reference as ContainerBase;
        var referenceBlock = (referenceContainer.Parent as IDapBlock) ?? ((referenceContainer.Parent as IContainerSource).Parent as IDapBlock);
        if (referenceBlock != null)
          referenceBlock.DapSignal.Remove(reference as IDapSignal);
      }

      // Set signal props
      signal.DapAccessFunctionName = direction == EnumDirection.INPUT ? 
        string.Format("Dap_Read_{0}", signalName) :
        string.Format("Dap_Write_{0}", signalName);

      signal.DapAccessMethod = direction == EnumDirection.INPUT ? EnumDapAccessMethod.ReadByReference : EnumDapAccessMethod.WriteByReference;
      return signal;
    }
    #endregion

    #region Port Config

    private void GenerateDapIoPointsConfig()
    {
      // Get or create data access context
      var context = this.CreateOrGetContext(EnumDapContextKind.IoPoints);
      
      // Get sender receiver and client server containers of IoHwAb
      var items = new List<IModuleContainer>();
      if (iohw != null)
      {
        items.AddRange(iohw.IoHwAbSignal.SenderReceiver);
        items.AddRange(iohw.IoHwAbSignal.ClientServer);
      }

      // Clean up obsolete items
      this.CleanObsoleteItems(items, context);
      
      // If there is no IO then abort generation
      if (iohw == null)
      {
        // The list is empty when there is no IoHwAb, so every signal was removed above and this
        // pass deletes the now empty context.
        this.CleanObsoleteItems(null, context);
        new InfoNoIoHwAb().Submit();
        return;
      }
      
      // Walk signal groups to create or update IO groups first
      Dictionary<string, string> groupMapping = CreateOrUpdateGroups(context);
      
      foreach (var item in items)
      {
        // Get source item
        var receiver = (item as ISenderReceiver);
        var server = (item as IClientServer);

        bool isSenderReceiver = (receiver != null);
        string signalPortRef = isSenderReceiver ? receiver.SignalPort : server.SignalPort;

        // First clean up old references if target does no longer exist
        IModuleContainer signalPort = null;
        if (!string.IsNullOrEmpty(signalPortRef))
        {
          // The port reference is resolved in the DAP module; if the target is gone the link is
          // cleared before a new signal is generated.
          signalPort = this.dap.GetReferenceTarget(signalPortRef) as IModuleContainer;
          if (signalPort == null)
          {
            // Remove old obsolete link
            if (isSenderReceiver)
              receiver.SignalPort = string.Empty;
            else
              server.SignalPort = string.Empty;
          }
        }

        string signalName = isSenderReceiver ? receiver.GetName() : server.GetName();
        EnumDirection portDirection = isSenderReceiver ? receiver.Direction : server.Direction;

        string iohwGroupRef = isSenderReceiver ? receiver.SignalGroupRef : server.SignalGroupRef;
        string dapGroupName = string.Empty;
        // The mapping is keyed by the qualified IoHwAb group name and yields the qualified DAP
        // group name.
        if (!string.IsNullOrEmpty(iohwGroupRef) && groupMapping.ContainsKey(iohwGroupRef))
        {
          // Exact mapping to dap group
          IDapGroup dapGroup = dap.GetReferenceTarget(groupMapping[iohwGroupRef]) as IDapGroup;
          if (dapGroup != null)
            dapGroupName = dapGroup.GetName();
        }
        if (string.IsNullOrEmpty(dapGroupName))
        {
          // No exact mapping available, use iohw group name
          IIoHwAbSignalGroup iohwGroup = null;
          if (!string.IsNullOrEmpty(iohwGroupRef))
            iohwGroup = iohw.GetReferenceTarget(iohwGroupRef) as IIoHwAbSignalGroup;
          // Ports without a resolvable signal group get no signal; an old signal of theirs was
          // already removed by the cleanup above.
          if (iohwGroup == null)
            continue;

          dapGroupName = iohwGroup.GetName();
        }

        // Create or update new signal
        IDapSignal signal = GenerateDapSignal(context, signalPortRef, signalName, dapGroupName, portDirection);
        signal.Description = string.Format("Generated for {0}", isSenderReceiver ? receiver.ComponentPort : server.ComponentPort);

        DataTypeValue dataType = null;
        // Get data element
        if (isSenderReceiver)
        {
          string refString = receiver.DataElementRef[0];
          DataElementValue dataElement = iohw.GetReferenceTarget(refString) as DataElementValue;
          if (dataElement != null)
          {
            // Perform unit handling
            if (dataElement.Scaling != null)
            {
              if (dataElement.Scaling.Unit != null)
                signal.DapUnit = dataElement.Scaling.Unit.DisplayName;
              // Scalings only allowed on primitive types => set base type to float64
              signal.DapBaseType = EnumDapBaseType.float64;
            }
            else
            {
              // The data type is read only without a scaling, since a scaled value is always
              // carried as float64.
              dataType = dataElement.DataType;
            }
  
            // Set signal initial value
            signal.DapInitValue = dataElement.ProvidedComSpec != null ? this.InitValueText(dataElement.ProvidedComSpec.InitValue) :
              dataElement.RequiredComSpec != null ? this.InitValueText(dataElement.RequiredComSpec.InitValue) : "";

            if (dataElement.ArrayWidth.HasValue)
            {
              signal.DapArraySize = dataElement.ArrayWidth;
            }
          }
        }
        else
        {
          string refString = server.OperationRef[0];
          OperationValue operation = iohw.GetReferenceTarget(refString) as OperationValue;
          if (operation != null && operation.Arguments.Count > 0)
          {
            // Perform unit handling
            if (operation.Arguments[0].Scaling != null)
            {
              if (operation.Arguments[0].Scaling.Unit != null)
                signal.DapUnit = operation.Arguments[0].Scaling.Unit.DisplayName;
              // Scalings only allowed on primitive types => set base type to float64
              signal.DapBaseType = EnumDapBaseType.float64;
            }
            else
            {
              dataType = operation.Arguments[0].DataType;
            }

            // Set array size
            if (operation.Arguments[0].ArrayWidth.HasValue)
            {
              signal.DapArraySize = operation.Arguments[0].ArrayWidth;
            }
          }          
        }
        if (dataType != null)
        {
          // Set array size
          if (dataType.ArrayWidth != null)
            signal.DapArraySize = dataType.ArrayWidth;

          // Set data type
          EnumDapBaseType dapType;
          // Same fallback as for intervention signals: unknown base types become uint8; an array
          // width from the data type overrides the one from the element.
          signal.DapBaseType = Enum.TryParse<EnumDapBaseType>(dataType.BaseType.ToString(), true, out dapType) ? dapType : EnumDapBaseType.uint8;
        }

        // Set the new signal port reference
        if (isSenderReceiver)
          receiver.SignalPort = (signal as ContainerBase).GetQualifiedName(false);
        else
          server.SignalPort = (signal as ContainerBase).GetQualifiedName(false);
      }

      // Final clean up for signals and groups
      this.CleanObsoleteItems(null, context);

      // Inform about generation done
      if (dap.DapContext.Count(c => c.DapContextKind == EnumDapContextKind.IoPoints) > 0)
        new InfoGenerationDone(iohw.GetName()).Submit();
    }

    /// <summary>
    /// Values are comma-separated without spaces, for example {1, 2.5} gives "1,2.5"; null gives an
    /// empty string.
    /// </summary>
    public string InitValueText(double[] initValue)
    {
      string initValueText = string.Empty;
      if (initValue != null)
      {
        for (int i = 0; i < initValue.Length; i++)
        {
          if (i == 0)
            initValueText += initValue[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
          else
            initValueText += "," + initValue[i].ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
      }
      return initValueText;
    }

    public string InitValueText(ConstantValue initValue)
    {
      if (initValue == null)
        return string.Empty;

      if (initValue is ArrayConstantValue)
      {
        var builder = new StringBuilder();
        // Get values out of combined value structure
        ArrayConstantValue arrayValue = initValue as ArrayConstantValue;
        foreach (var item in arrayValue.Portions)
        {
          if (item == null || item.PortionValue == null)
            continue;
          if (builder.Length > 0)
            builder.Append(", ");

          builder.Append(item.PortionValue.ValueAsString);
        }
        // A trailing "; " pair left by the last portion is cut off; null portions are skipped.
        if (builder.Length > 1 && builder[builder.Length - 2] == ';')
          builder.Remove(builder.Length - 2, 2);

        return builder.ToString();
      }

      // Complex constants are represented by their name rather than a value.
      if (initValue is ComplexConstantValue)
        return initValue.Name;

      return initValue.ValueAsString;
    }

    #endregion

    #region Helpers 

    /// <summary>
    /// This method deletes obsolete blocks and data access groups. If ItemList is empty it just deletes what it has to and leaves
    /// opened the DataAccessContext. If ItemList is null it assumes the data access context is already empty and then deletes it.
    /// </summary>
    private void CleanObsoleteItems(List<IModuleContainer> items, IDapContext context)
    {
      // Delete empty signal blocks and groups
      for (int groupIndex = context.DapGroup.Count - 1; groupIndex >= 0; groupIndex--)
      {
        IDapGroup group = context.DapGroup.ElementAt(groupIndex);
        for (int blockIndex = group.DapBlock.Count - 1; blockIndex >= 0; blockIndex--)
        {
            IDapBlock block = group.DapBlock.ElementAt(blockIndex);
            // (items == null): signals are kept, only empty blocks and groups are removed
            if (items != null)
            {
              // Signals are walked from the end so RemoveAt does not shift indexes still to be
              // visited; the same holds for blocks and groups.
              for (int signalIndex = block.DapSignal.Count - 1; signalIndex >= 0; signalIndex--)
              {
                string signalName = (block.DapSignal.ElementAt(signalIndex) as ContainerBase).GetQualifiedName(false);
                bool referenced = false;
                // With an empty item list no signal counts as referenced, so every signal is
                // removed and then all blocks and groups go with it.
                if (items.Count > 0)
                {
                  foreach (IModuleContainer item in items)
                  {
                    var receiver = (item as ISenderReceiver);
                    var server = (item as IClientServer);
                    //IRteInterventionService
                    var service = (item as IRteInterventionService);
                    //IRteInterventionServiceEnable
                    var enable = (item as IRteInterventionServiceEnable);

                    // Plain assignment here overwrites any earlier result, but the loop breaks on
                    // the first match, so each item is checked on its own.
                    if (receiver != null)
                      referenced = CheckReference(signalName, receiver.SignalPort);
                    if (server != null)
                      referenced = CheckReference(signalName, server.SignalPort);
                    if (service != null)
                    {
                      // Input and output results are combined with OR so either direction keeps
                      // the signal. A service's reference names its block, so each of its current
                      // signals is checked under that block.
                      if (service.RteInterventionServiceInput.NullableChoiceRteInterventionServiceInput == EnumRteInterventionServiceInput.Signal)
                        referenced |= RteInterventionHelper.GetInterventionServiceSignals(this.rte, service, RteInterventionHelper.GetInterventionServiceInputName(this.rte, service))
                          .Any(info => CheckReference(signalName, service.RteInterventionServiceInput.DataAccessPoint[0].DapSignalRef + "/" + info.Name));

                      if (service.RteInterventionServiceOutput.NullableChoiceRteInterventionServiceOutput == EnumRteInterventionServiceOutput.Signal)
                        referenced |= RteInterventionHelper.GetInterventionServiceSignals(this.rte, service, RteInterventionHelper.GetInterventionServiceOutputName(this.rte, service))
                          .Any(info => CheckReference(signalName, service.RteInterventionServiceOutput.DataAccessPoint[0].DapSignalRef + "/" + info.Name));
                    }
                    if (enable != null)
                    {
                      referenced = CheckReference(signalName, enable.DapSignalRef);
                    }

                    if (referenced == true)
                      break;
                  }
                }
                if (!referenced)
                  block.DapSignal.RemoveAt(signalIndex);
              }
            }
            if (block.DapSignal.Count == 0)
              group.DapBlock.RemoveAt(blockIndex);
        }
        if (group.DapBlock.Count == 0)
          context.DapGroup.RemoveAt(groupIndex);
      }
      // If all signal blocks and groups are removed then delete the whole data access context
      if (items == null && context.DapGroup.Count == 0)
      {
        this.dap.DapContext.Remove(context);
      }
    }

    /// <summary>
    /// A reference counts only if it equals the signal's qualified name and still resolves in the
    /// DAP module.
    /// </summary>
    private bool CheckReference(string qname, string reference)
    {
      if (string.IsNullOrEmpty(reference))
        return false;

      if (qname == reference)
      {
        var signal = dap.GetReferenceTarget(reference);
        if (signal != null)
          return true;
      }
      return false;
    }

    private Dictionary<string, string> CreateOrUpdateGroups(IDapContext context)
    {
      Dictionary<string, string> mapping = new Dictionary<string, string>();
      
      // Get IO Hw Ab signal groups and create or update corresponding dap signal groups
      foreach (var signalGroup in this.iohw.IoHwAbSignalGroup)
      {
        IDapGroup group = context.DapGroup.GetContainerByName(signalGroup.GetName()) ?? context.DapGroup.AddNew(signalGroup.GetName());

        // Set group props
        group.DapEntryFunctionName = string.Format("Dap_Entry_{0}", signalGroup.GetName());
        group.DapExitFunctionName = string.Format("Dap_Exit_{0}", signalGroup.GetName());
        group.DapOsTaskRef = signalGroup.OsTaskRef;
        // A missing task reference is reported but the group is still created and mapped.
        if (string.IsNullOrEmpty(group.DapOsTaskRef))
          new WarnNoTaskRef(signalGroup.GetName(), Libraries.BSWPluginBase.MessageLinkHelper.GenerateMessageLink(signalGroup)).Submit();

        // Add group to mapping
        mapping.Add((signalGroup as ContainerBase).GetQualifiedName(false), (group as ContainerBase).GetQualifiedName(false));
      }

      return mapping;
    }
    #endregion
  }
}

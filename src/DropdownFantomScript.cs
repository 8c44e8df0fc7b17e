/*
 * Does the same job as the detectives dropdown, but for IFantom classes. It lists them by name,
 * and on each selection it binds the chosen class's static CreateInstance. That delegate becomes
 * FantomFactoryMethod in PlayerFactoryMethods, and index 0 is applied at start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class DropdownFantomScript : MonoBehaviour
{
    [SerializeField] private TMP_Dropdown dropdown;
    
    private Type[] possibleClasses;
    private Func<GameGraphScript, IPlayerBase> selectedFunction;
    
    [SerializeField]
    private PlayerFactoryMethods playerFactoryMethods;
    
    void Start()
    {
        dropdown.ClearOptions();

        Assembly currentAssembly = Assembly.GetExecutingAssembly();
        IEnumerable<Type> types = PlayerFinder.GetTypesWithInterface<IFantom>(currentAssembly);
        possibleClasses = types.ToArray();
        List<string> classNames = PlayerFinder.GetClassNamesFromTypes(types);
        
        dropdown.AddOptions(classNames);
        
        dropdown.onValueChanged.AddListener(OnDropdownValueChanged);
        
        if (classNames.Count == 0)
        {
            throw new NotImplementedException();
        }
        
        OnDropdownValueChanged(0);
    }
    
    public void OnDropdownValueChanged(int index)
    {
        if (index > possibleClasses.Length || index < 0)
            throw new ArgumentOutOfRangeException(nameof(index));

        // The null target passed to CreateDelegate below binds a static method, so CreateInstance
        // must be static and accept a GameGraphScript.
        var methodInfo = possibleClasses[index].GetMethod("CreateInstance");
        
        selectedFunction = (Func<GameGraphScript, IPlayerBase>)Delegate.CreateDelegate(typeof(Func<GameGraphScript, IPlayerBase>), null, methodInfo);
        
        // The cast to IFantom happens only when the factory is called, not when a class is chosen.
        playerFactoryMethods.FantomFactoryMethod = ggs => (IFantom)selectedFunction(ggs);
    }
}

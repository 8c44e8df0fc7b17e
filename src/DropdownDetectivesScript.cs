/*
 * Fills a dropdown with every class in the running assembly that implements IDetectives. When a
 * choice is made, that class's static CreateInstance is bound as a delegate and stored as the
 * detectives factory in the shared PlayerFactoryMethods. Start applies the first option so the
 * factory is set before the player touches the dropdown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class DropdownDetectivesScript : MonoBehaviour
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
        IEnumerable<Type> types = PlayerFinder.GetTypesWithInterface<IDetectives>(currentAssembly);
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

        // Needs a public static CreateInstance that takes a GameGraphScript and returns a
        // reference type; otherwise CreateDelegate fails.
        var methodInfo = possibleClasses[index].GetMethod("CreateInstance");
        
        selectedFunction = (Func<GameGraphScript, IPlayerBase>)Delegate.CreateDelegate(typeof(Func<GameGraphScript, IPlayerBase>), null, methodInfo);
        
        // Wraps the bound method so the factory returns IDetectives, casting at call time.
        playerFactoryMethods.DetectivesFactoryMethod = ggs => (IDetectives)selectedFunction(ggs);
    }
    
}

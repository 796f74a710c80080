// Stand-in for Rewired's controller maps (Rewired.ControllerMap, ActionElementMap): a player's
// bindings of actions to the keys of one controller, which the Controllers panel edits.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    public class ControllerMap
    {
        private static int nextId;
        internal readonly List<ActionElementMap> elements = new List<ActionElementMap>();

        internal ControllerMap(ControllerType controllerType, int controllerId, int categoryId, int layoutId)
        {
            id = nextId++;
            this.controllerType = controllerType;
            this.controllerId = controllerId;
            this.categoryId = categoryId;
            this.layoutId = layoutId;
        }

        internal int id { get; private set; }
        internal ControllerType controllerType { get; private set; }
        internal int controllerId { get; private set; }
        internal int categoryId { get; private set; }
        internal int layoutId { get; private set; }

        public IEnumerable<ActionElementMap> ElementMapsWithAction(int actionId)
        {
            return elements.Where(e => e.actionId == actionId).ToList();
        }

        // The element map with this id, or null.
        public ActionElementMap GetElementMap(int elementMapId)
        {
            return elements.FirstOrDefault(e => e.id == elementMapId);
        }

        internal ActionElementMap Add(int actionId, KeyCode key, Pole axisContribution)
        {
            ActionElementMap map = new ActionElementMap(this, actionId, key, axisContribution);
            elements.Add(map);
            return map;
        }

        internal void Delete(ActionElementMap map)
        {
            elements.Remove(map);
        }
    }

    public class ActionElementMap
    {
        private static int nextId;

        internal ActionElementMap(ControllerMap controllerMap, int actionId, KeyCode key, Pole axisContribution)
        {
            id = nextId++;
            this.controllerMap = controllerMap;
            this.actionId = actionId;
            keyCode = key;
            this.axisContribution = axisContribution;
        }

        public int id { get; private set; }
        public int actionId { get; internal set; }
        public KeyCode keyCode { get; internal set; }
        public Pole axisContribution { get; internal set; }
        public ControllerMap controllerMap { get; private set; }
        public string elementIdentifierName { get { return Keyboard.KeyName(keyCode); } }

        // Whether this binding belongs in a remapping field for the given range of its action: a
        // key that drives the positive side of an axis (or a button) shows in the Positive field,
        // one that drives the negative side in the Negative field.
        public bool ShowInField(AxisRange fieldAxisRange)
        {
            if (fieldAxisRange == AxisRange.Positive) return axisContribution == Pole.Positive;
            if (fieldAxisRange == AxisRange.Negative) return axisContribution == Pole.Negative;
            return false;
        }
    }
}

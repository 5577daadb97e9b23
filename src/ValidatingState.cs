/*
 * Holds a validation phase (Unknown, Validating, Validated) and an untyped object reference as
 * plain settable properties. No transitions are enforced, so callers set both in whatever order
 * they need.
 */
namespace Ralvanex.Tools.Rest
{
    public class ValidatingState
    {
        public enum States
        {
            Unknown,        // 初期状態
            Validating,     // バリデーション実行中
            Validated,      // バリデーション終了
        }

        private States _state;

        private object _currentObject;

        public States State
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }
        public object CurrentObject
        {
            get { return _currentObject; }
            set { _currentObject = value; }
        }

       
    }
}

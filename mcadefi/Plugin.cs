using System;

namespace mcadefi
{
    /// <summary>
    /// Главный класс модуля.
    /// </summary>
    public class Plugin : SMath.Math.IPluginLowLevelEvaluation,
        SMath.Math.Numeric.IPluginMathNumericEvaluation,
        SMath.Manager.IPluginHandleEvaluation
    {
        private SMath.Manager.TermInfo[] ИнформацияЭлементов;

        private SMath.Manager.AssemblyInfo[] ИнформацияСборки;

        /// <summary>
        /// Свойство, указывающее перечень обрабатываемых элементов (терминов), поддерживаемых модулем.
        /// Каждый элемент (термин) представляется классом SMath.Manager.TermInfo.
        /// </summary>
        SMath.Manager.TermInfo[] SMath.Manager.IPluginHandleEvaluation.TermsHandled
        {
            get { return ИнформацияЭлементов; }
        }

        /// <summary>
        /// Свойство, указывающее перечень библиотек (сборок), от которых зависит модуль,
        /// и которые должны быть выполнены до инициализации модуля.
        /// Каждый элемент перечня представляется классом SMath.Manager.AssemblyInfo.
        /// </summary>
        SMath.Manager.AssemblyInfo[] SMath.Manager.IPlugin.Dependences
        {
            get { return ИнформацияСборки; }
        }

        void SMath.Manager.IPlugin.Initialize()
        {
            ИнформацияСборки = new SMath.Manager.AssemblyInfo[] {
            new SMath.Manager.AssemblyInfo("SMath Studio",new Version(0,95),new Guid("a37cba83-b69c-4c71-9992-55ff666763bd"))};
            

            // LoadLibraries fills TermInfoFuncN, so it must run before the copy below.
            MathcadEFI.СEFIManager.LoadLibraries();

            int ee = MathcadEFI.СEFIManager.TermInfoFuncN.Count; //количество элементов

            ИнформацияЭлементов = new SMath.Manager.TermInfo[ee];

            // This is a snapshot: functions registered after Initialize do not appear in
            // TermsHandled.
            for(int ii=0; ii< ee; ii++)
            {
                ИнформацияЭлементов[ii] = MathcadEFI.СEFIManager.TermInfoFuncN[ii];
            }
        }

        void IDisposable.Dispose()
        {
            // The result of FreeLibraries is ignored.
            MathcadEFI.СEFIManager.FreeLibraries();
        }

        bool SMath.Math.IPluginLowLevelEvaluation.ExpressionEvaluation(SMath.Manager.Term root, SMath.Manager.Term[][] args, ref SMath.Math.Store context, ref SMath.Manager.Term[] result)
        {
            if (root.Type != SMath.Manager.TermType.Function) return false; //только для функций

            int ee = MathcadEFI.СEFIManager.TermInfoFuncN.Count; //количество элементов

            for (int ii = 0; ii < ee; ii++)
            {
                // A matching name is enough to return true here; the argument count is not checked
                // and result is left unchanged.
                if (root.Text == MathcadEFI.СEFIManager.TermInfoFuncN[ii].Text)
                {
                    return true;
                }
            }

            return false; // ничего не сделано
        }

        bool SMath.Math.Numeric.IPluginMathNumericEvaluation.NumericEvaluation(SMath.Manager.Term value, SMath.Math.Numeric.TNumber[] args, ref SMath.Math.Numeric.TNumber result)
        {

            if (value.Type != SMath.Manager.TermType.Function) return false; //только для функций

            int ee = MathcadEFI.СEFIManager.TermInfoFuncN.Count; //количество элементов

            for (int ii = 0; ii < ee; ii++)
            {
                if (value.Text == MathcadEFI.СEFIManager.TermInfoFuncN[ii].Text)
                {
                    // The name and the argument count must both match. Among functions with the
                    // same name, the first one with that count is used.
                    if (value.ChildCount == MathcadEFI.СEFIManager.TermInfoFuncN[ii].ChildCount)
                    {
                        // ii is valid for InfoFuncN because both lists are filled together. An
                        // error code from the library surfaces as an exception here.
                        return MathcadEFI.СEFIManager.NumericEvaluation(ii, value, args, ref result);
                    }
                }
            }

            return false;// ничего не сделано
        }



    }//class
}//namespace

/*
 * Wraps DataContext.ExecuteQuery and ExecuteCommand so that null or DBNull arguments become the
 * literal NULL in the command text instead of parameters. Both methods first replace each null
 * argument's {i} placeholder. They then renumber the remaining placeholders to match the compacted
 * argument array that is passed on.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;

namespace System.Data.Ext
{
    public static class DataContextExt
    {
        internal static IEnumerable<TResult> ExecuteQueryNullSafe<TResult>(this DataContext context, string command, params object[] parameters)
        {
            var aparameters = new List<object>();
            var active = new List<bool>();
            for (int i = 0; i < parameters.Count(); i++)
            {
                if (parameters[i] == null || parameters[i] is DBNull)
                {
                    // This is plain text replacement, so every occurrence of {i} in the command
                    // changes.
                    command = command.Replace("{" + i + "}", "NULL");
                    active.Add(false);
                }
                else
                {
                    aparameters.Add(parameters[i]);
                    active.Add(true);
                }
            }

            var ip = 0;
            // Each live placeholder {p} moves down to {ip}, where ip counts the live arguments
            // seen so far. For example, arguments (a, null, b) with "{0},{1},{2}" become
            // "{0},NULL,{1}" with the array [a, b].
            for (var p = 0; p < active.Count; p++)
            {
                var used = active[p];
                if (!used)
                    continue;

                if (ip != p)
                    command = command.Replace("{" + p.ToString() + "}", "{" + ip.ToString() + "}");

                ip++;
            }



            return context.ExecuteQuery<TResult>(command, aparameters.ToArray());
        }

        /// <summary>
        /// Applies the same rewriting as ExecuteQueryNullSafe, but runs a command and returns the
        /// affected-row count from ExecuteCommand.
        /// </summary>
        internal static int ExecuteCommandNullSafe(this DataContext context, string command, params object[] parameters)
        {
            var aparameters = new List<object>();
            var active = new List<bool>();
            for (int i = 0; i < parameters.Count(); i++)
            {
                if (parameters[i] == null || parameters[i] is DBNull)
                {
                    command = command.Replace("{" + i + "}", "NULL");
                    active.Add(false);
                }
                else
                {
                    aparameters.Add(parameters[i]);
                    active.Add(true);
                }
            }

            var ip = 0;
            for (var p = 0; p < active.Count; p++)
            {
                var used = active[p];
                if (!used)
                    continue;

                if (ip != p)
                    command = command.Replace("{" + p.ToString() + "}", "{" + ip.ToString() + "}");

                ip++;
            }


            return context.ExecuteCommand(command, aparameters.ToArray());
        }
    }
}

/*
 * Runs a list of parsed commands strictly one after another against a single CommandContext. Start
 * takes the first command off the queue, and each command's Completed event brings the next one in
 * through ResponseCommandCompleted. Every step holds the _sync lock, so starting, advancing and
 * Cancel never overlap. An ExitCommand marks the context as terminated, so no later command is
 * dequeued. Completed is raised once the queue is empty, the context is terminated, or a command
 * fails to start; per-command errors and notifications are passed on through this executor's own
 * events.
 */
using System;
using System.Collections.Generic;
using GarmeNia.Util.Concurrent;
namespace VeltaBex.GartaTor
{
    internal class CommandSetExecutor
    {
        private Queue<ICommand> _commandsQueue;
        private ICommand _runningCommand;
        private CommandContext _context;

        public event EventHandler<CommandResultEventArgs> Completed;
        public event EventHandler<CommandResultEventArgs> ErrorOccured;
        public event EventHandler<NotificationEventArgs> NotificationSent;

        private object _sync = new object();
        /// <summary>
        /// The queue copies the list in order, so the first element runs first. Each command's
        /// ErrorOccured and NotificationSent are forwarded here once, for the life of the executor.
        /// </summary>
        public CommandSetExecutor(List<ICommand> commands, CommandContext context)
        {
            _context = context;
            _commandsQueue = new Queue<ICommand>(commands);
            foreach (ICommand command in commands)
            {
                command.ErrorOccured += (s, e) => OnErrorOccured(e.CommandResult);
                command.NotificationSent += (s, e)=> OnNotificationSend(e);
            }
        }

        /// <summary>
        /// Starts the commands' execution.
        /// </summary>
        public void Start()
        {
            // All the work happens inside the delegate given to TaskEx.Start, under _sync. The C#
            // lock is reentrant, so a command that raises Completed from inside its own Start can
            // call ResponseCommandCompleted on the same thread without blocking.
            TaskEx.Start(() =>
            {
                lock (_sync)
                {
                    // An already terminated context or an empty list both end at once with an Ok
                    // result, and no command is started.
                    if (_context.Terminated)
                    {
                        OnCompleted(new CommandResultEventArgs(new CommandResult(ResponseCodes.Ok)));
                        return;
                    }

                    if (_commandsQueue.Count == 0)
                    {
                        OnCompleted(new CommandResultEventArgs(new CommandResult(ResponseCodes.Ok)));
                        return;
                    }

                    _runningCommand = _commandsQueue.Dequeue();
                    // Marking the context as terminated before the exit command starts means
                    // ResponseCommandCompleted will not dequeue anything after it.
                    if (_runningCommand is VeltaBex.GartaTor.Commands.ExitCommand)
                    {
                        _context.SetTerminated();
                    }

                    // For an incoming call that is still waiting in either of the two waiting
                    // states, the call is answered before the first command runs. A RejectCommand
                    // is the one command that leaves the call unanswered.
                    if (!(_runningCommand is VeltaBex.GartaTor.Commands.ApiExtension.RejectCommand)
                        && _context != null
                        && _context.Call != null
                        && _context.Call.IsIncoming)
                    {
                        if (_context.Call.CallState == Ozeki.VoIP.CallState.WaitingAutherntication
                            || _context.Call.CallState == Ozeki.VoIP.CallState.WaitingAuthentication)
                        {
                            _context.Call.Answer();
                        }
                    }

                    // The handler is attached before Start, so a command that completes during
                    // Start still advances the queue.
                    _runningCommand.Completed += ResponseCommandCompleted;
                    CommandResult startResult = _runningCommand.Start(_context);
                    // A failed start raises ErrorOccured and then Completed with the same result.
                    // The rest of the queue is not run.
                    if (startResult.Code != ((int)ResponseCodes.Ok))
                    {
                        OnErrorOccured(startResult);
                        OnCompleted(new CommandResultEventArgs(startResult));
                    }
                }
            });
        }

        public void Cancel()
        {
            lock (_sync)
            {
                if (_runningCommand != null)
                {
                    // Detaching first matters because AbstractCommand.Cancel raises Completed.
                    // While still attached, that event would dequeue and start the next command.
                    _runningCommand.Completed -= ResponseCommandCompleted;
                    _runningCommand.Cancel();
                    _runningCommand = null;
                }
            }
        }

        /// <summary>
        /// Gets the running command.
        /// </summary>
        public ICommand GetRunningCommand()
        {
            // Returns null before the first start, after Cancel, and after the last command has
            // finished.
            return _runningCommand;
        }

        /// <summary>
        /// Event handler. Handles the completions of the commands executions. Starts the next comands.
        /// </summary>
        /// <param name="sender">Coomand instance.</param>
        private void ResponseCommandCompleted(object sender, CommandResultEventArgs e)
        {
            lock (_sync)
            {
                // An exit command that has just finished leaves Terminated set, so this branch is
                // skipped and the executor completes even if commands are still queued.
                if (_commandsQueue.Count > 0 && !_context.Terminated)
                {
                    _runningCommand = _commandsQueue.Dequeue();
                    if (_runningCommand is VeltaBex.GartaTor.Commands.ExitCommand)
                    {
                        _context.SetTerminated();
                    }

                    _runningCommand.Completed += ResponseCommandCompleted;
                    CommandResult startResult = _runningCommand.Start(_context);

                    if (startResult.Code != ((int)ResponseCodes.Ok))
                    {
                        OnErrorOccured(startResult);
                        OnCompleted(new CommandResultEventArgs(startResult));
                    }
                }
                else
                {
                    // The args of the last command, including its back-pressed flag, are passed on
                    // unchanged as the set's result.
                    _runningCommand = null;
                    OnCompleted(e);
                }
            }
        }

        private void OnErrorOccured(CommandResult e)
        {
            // Copying the delegate to a local first keeps a subscriber that unsubscribes between
            // the null check and the call from causing a null invocation.
            EventHandler<CommandResultEventArgs> handler = ErrorOccured;
            if (handler != null)
                handler(this, new CommandResultEventArgs(e));
        }

        private void OnCompleted(CommandResultEventArgs e)
        {
            EventHandler<CommandResultEventArgs> handler = Completed;
            if (handler != null)
                handler(this, e);
        }


        private void OnNotificationSend(NotificationEventArgs e)
        {
            EventHandler<NotificationEventArgs> handler = NotificationSent;
            if (handler != null)
                handler(this, e);
        }
    }
}

// Page script of the Box Setting page, called from ManageBox through IJSRuntime.
function showMessage(text, kind) {
    var message = document.createElement('div');
    message.className = 'page-message ' + kind;
    message.setAttribute('role', 'alert');
    message.textContent = text;
    document.body.appendChild(message);
    setTimeout(function () { message.remove(); }, 4000);
}

window.AddCardEmpty = function () { showMessage('Choose a card first.', 'warning'); };
window.AddingSuccess = function () { showMessage('Saved.', 'success'); };
window.BoxIsMissing = function () { showMessage('Add at least one card to the box.', 'warning'); };
window.SomethingWentWrong = function () { showMessage('Something went wrong, nothing was saved.', 'error'); };
window.GetScreenWidth = function () { return window.innerWidth; };

// Marks the side navigation's link to the page that is open.
window.activateScrollNav = function () {
    document.querySelectorAll('#sidenav a').forEach(function (link) {
        link.classList.toggle('active', link.pathname === location.pathname);
    });
};
